/*
 * Exposes two GET endpoints under /api/v1/person that return, as JSON, the user name and user info
 * obtained from UserHelper, logging each result.
 */
using Norrivio.Xsb.UtilsImport.Utils;
using Microsoft.AspNetCore.Mvc;

namespace dravatro.Controllers
{
    public abstract class UserRoute
    {
        /// <summary>
        /// The base route of the controller; the two constants below are appended to it, giving for
        /// example /api/v1/person/get-user.
        /// </summary>
        public const string BASE_URL = "/api/v1/person";
        
        public const string GET_USER = "get-user";
        
        public const string GET_USER_INFO = "get-user-info";
    }

    [ApiController]
    [Route(UserRoute.BASE_URL)]
    public class UserController : Controller
    {
        private readonly ILogger<UserController> _logger;

        public UserController(ILogger<UserController> logger)
        {
            _logger = logger;
        }

        [HttpGet]
        [Route(UserRoute.GET_USER)]
        public IActionResult GetUser()
        {
            var userName = UserHelper.GetUserName(true);
            _logger.LogInformation("userName: " + userName);
            return Json(userName);
        }

        [HttpGet]
        [Route(UserRoute.GET_USER_INFO)]
        public IActionResult GetUserInfo(string type)
        {
            var userInfo = UserHelper.GetUserInfo();
            var ret = Json(userInfo);
            _logger.LogInformation($"userInfo: {ret}");
            
            return ret;
        }
    }
}
