/*
 * Plain reply holder whose new instances start with an empty response, code zero and an empty
 * message.
 */
namespace Norrivio.Xsb.Utils
{
    public class Response
    {
		public object response;

		public int code;
		
		public string message;

		public Response()
		{
			this.response = "";
			this.code = 0;
			this.message = "";
		}
	}
}
