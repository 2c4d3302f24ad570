/*
 * Serializable error body that always carries the error type "semaphoreException" and a list
 * holding just the one given message.
 */
using System.Collections.Generic;

namespace dravatro.Controllers
{
    public class PageContentErrorResponse
    {
        public List<string> messages { get; set; }
        public string errorType { get; set; }
        
        public PageContentErrorResponse(string message)
        {
            messages = new List<string>();
            errorType = "semaphoreException";
            messages.Add(message);
        }
    }
}
