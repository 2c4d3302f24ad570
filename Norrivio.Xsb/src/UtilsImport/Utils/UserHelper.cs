/*
 * Reads the current user's login from the process environment, optionally qualified by the domain
 * as domain\login.
 */
using System;
using System.Collections.Generic;

namespace Norrivio.Xsb.UtilsImport.Utils
{
    public static class UserHelper
    {
        public static string GetUserName(bool loginOnly = false)
        {
            var domain = Environment.UserDomainName;
            var slash = @"\";
            // Both operands of the non-short-circuit | are evaluated; either an empty domain or
            // loginOnly drops the domain and backslash.
            if (string.IsNullOrEmpty(domain)|loginOnly)
            {
                domain = "";
                slash = "";
            }
            return domain + slash + Environment.UserName;
        }
        public static Dictionary<string, string> GetUserInfo()
        {
            var res = new Dictionary<string, string>();
            res["login"] = Environment.UserName;
            res["loginWithDomain"] = GetUserName();
            return res;
        }
    }
}
