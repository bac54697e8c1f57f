/*
 * Sends one label to the local Printer through the zpl_dll calls, reads its status, closes and
 * destroys the handle, then shows the status and the job text Printer received.
 */
using ZPLDemo;
using static ZPLDemo.zpl_dll;

var printer = new Printer();
int handle = PrinterCreatorS("ZPL"), status = 0;
PortOpen(handle, printer.Setting);
ZPL_StartFormat(handle);
ZPL_Text(handle, 50, 50, 0, 0, 30, 30, "Hello, label");
ZPL_BarCode39(handle, 50, 100, 0, 2, 80, 'Y', 'N', 'N', "ZPL123");
ZPL_GraphicBox(handle, 20, 20, 500, 250, 3, 0);
ZPL_SetPrintQuantity(handle, 1, 0, 0, 'N');
ZPL_EndFormat(handle);
ZPL_GetPrinterStatus(handle, ref status);
PortClose(handle);
PrinterDestroy(handle);
Console.WriteLine($"Status: {status}\n{printer.Jobs.Take()}");
