/*
 * Plain data holder for one help entry: id, title and content.
 */
namespace dravatro.Models.Help
{
    public class HelpItem
    {
        public string Id { get; set; }

        public string Title { get; set; }

        public string Content { get; set; }
    }
}
