/*
 * Serializable error body with a one-element message list, where the constructor overload picks
 * the error type: a DeclarationPrintingException gives "businessException" and a System.Exception
 * gives "systemException".
 */
using System;
using System.Collections.Generic;
using Norrivio.Xsb.Model;
using Fenvovia.Reporting;

namespace dravatro.Controllers
{
    public class PageCountErrorResponse
    {
        public List<string> messages { get; set; }
        public string errorType { get; set; }
        
        public PageCountErrorResponse(DeclarationPrintingException exception)
        {
            messages = new List<string>();
            errorType = "businessException";
            messages.Add(exception.Message);
        }

        public PageCountErrorResponse(System.Exception exception)
        {
            messages = new List<string>();
            errorType = "systemException";
            messages.Add(exception.Message);
        }
    }
}
