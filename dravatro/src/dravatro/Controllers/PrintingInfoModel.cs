/*
 * Data shapes for a printer list reply, where each printer is a label/value pair next to the
 * default printer's name. The list is created empty in the constructor, so it serializes as an
 * empty array rather than null when nothing is added.
 */
using System.Collections.Generic;
using System.Drawing.Printing;

namespace dravatro.Controllers
{
    public class PrinterListViewItem
    {
        public string label { get; set; }
        public string value { get; set; }

        public PrinterListViewItem(string label, string value)
        {
            this.label = label;
            this.value = value;
        }
    }// PrinterListViewItem

    public class PrintersInfo
    {
        public string defaultPrinter { get; set; }
        public List<PrinterListViewItem> listOfPrinters { get; set; }
        
        public PrintersInfo()
        {
            listOfPrinters = new List<PrinterListViewItem>();
        }
    }// PrintersInfo
}
