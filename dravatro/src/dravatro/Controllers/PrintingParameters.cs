/*
 * Options for a print request: the printer name, flags for printing all declarations and
 * addresses, and a page range that applies when printRange is set.
 */
using Norrivio.Xsb.Model;

namespace dravatro.Controllers
{
    public class PrintingParameters
    {
        public bool printAllDeclarations { get; set; }
        public string printerName { get; set; }
        public bool printAddress { get; set; }
        public bool printRange { get; set; }
        public int fromPage { get; set; }
        public int toPage { get; set; }
    } //PrintingParameters
}
