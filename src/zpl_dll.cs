/*
 * Exposes routines from the native ZPL_SDK library to C# through platform invoke, covering printer
 * creation, port I/O, label formatting, barcodes, graphics, printer settings and RFID. Every
 * routine returns an Int32. PrinterCreator hands back an Int32 printer handle through its ref
 * argument, and most other routines take that handle as their first argument. The public printer
 * field lets an instance keep that handle between calls.
 */
using System;
using System.Runtime.InteropServices;

namespace ZPLDemo
{
    /// <summary>
    /// All members except printer are static, so that field is the only per-instance state.
    /// </summary>
    public class zpl_dll
    {
        /// <summary>
        /// No EntryPoint is given, so each import binds to the export named like its method. No
        /// CharSet is given either, so strings marshal as null-terminated ANSI strings and char
        /// parameters as single ANSI bytes.
        /// </summary>
        [DllImport("ZPL_SDK")]
        public static extern Int32 PrinterCreator(ref Int32 printer,string model);
        [DllImport("ZPL_SDK")]
        public static extern Int32 PrinterCreatorS(string model);
        [DllImport("ZPL_SDK")]
        public static extern Int32 PrinterDestroy(Int32 printer);
        [DllImport("ZPL_SDK")]
        public static extern Int32 PortOpen(Int32 printer,string portSetting);
        [DllImport("ZPL_SDK")]
        public static extern Int32 PortClose(Int32 printer);
        [DllImport("ZPL_SDK")]
        public static extern Int32 WriteData(Int32 printer,byte[] writeData, Int32 writeNum);
        [DllImport("ZPL_SDK")]
        public static extern Int32 ReadData(Int32 printer,byte[] readData,Int32 readNum, ref Int32 preadedNum);
        [DllImport("ZPL_SDK")]
        public static extern Int32 DirectIO(Int32 printer,byte[] writeData,Int32 writeNum,byte[] readData,Int32 readNum, ref Int32 preadedNum);
        [DllImport("ZPL_SDK")]
        public static extern Int32 ZPL_StartFormat(Int32 printer);
        [DllImport("ZPL_SDK")]
        public static extern Int32 ZPL_EndFormat(Int32 printer);
        [DllImport("ZPL_SDK")]
        public static extern Int32 ZPL_SetChangeFontEncoding(Int32 printer,Int32 encodeType);
        [DllImport("ZPL_SDK")]
        public static extern Int32 ZPL_Text(Int32 printer,Int32 xPos,Int32 yPos,Int32 fontNum,Int32 orientation,Int32 fontWidth,Int32 fontHeight,string text);
        [DllImport("ZPL_SDK")]
        public static extern Int32 ZPL_Text_Block(Int32 printer,Int32 xPos,Int32 yPos,Int32 fontNum,Int32 orientation,Int32 fontWidth,Int32 fontHeight,Int32 textblockWidth,Int32 textblockHeight,string text);
        [DllImport("ZPL_SDK")]
        public static extern Int32 ZPL_BarCode39(Int32 printer,Int32 xPos,Int32 yPos,Int32 orientation,Int32 moduleWidth,Int32 codeHeight,char line,char lineAboveCode,char digit,string text);
        [DllImport("ZPL_SDK")]
        public static extern Int32 ZPL_Pdf417(Int32 printer,Int32 xPos,Int32 yPos,Int32 orientation,Int32 moduleWidth,Int32 codeHeight,Int32 securityLevel,Int32 column,Int32 rows,char truncate,string text);
        [DllImport("ZPL_SDK")]
        public static extern Int32 ZPL_CodeEan8(Int32 printer,Int32 xPos,Int32 yPos,Int32 orientation,Int32 moduleWidth,Int32 codeHeight,char line,char lineAboveCode,string text);
        [DllImport("ZPL_SDK")]
        public static extern Int32 ZPL_UpceCode(Int32 printer,Int32 xPos,Int32 yPos,Int32 orientation,Int32 moduleWidth,Int32 codeHeight,char line,char lineAboveCode,string text);
        [DllImport("ZPL_SDK")]
        public static extern Int32 ZPL_QRCode(Int32 printer,Int32 xPos,Int32 yPos,Int32 orientation,Int32 model,Int32 dpi,char errLevel,Int32 maskMode,string text);
        [DllImport("ZPL_SDK")]
        public static extern Int32 ZPL_UpcExtensions(Int32 printer,Int32 xPos,Int32 yPos,Int32 orientation,Int32 moduleWidth,Int32 codeHeight,char line,char lineAboveCode,string text);
        [DllImport("ZPL_SDK")]
        public static extern Int32 ZPL_UpcaBarcode(Int32 printer,Int32 xPos,Int32 yPos,Int32 orientation,Int32 moduleWidth,Int32 codeHeight,char line,char lineAboveCode,char digit,string text);
        [DllImport("ZPL_SDK")]
        public static extern Int32 ZPL_SetChangeCaret(Int32 printer,char charactor);
        [DllImport("ZPL_SDK")]
        public static extern Int32 ZPL_SetChangeDelimiter(Int32 printer,char charactor);
        [DllImport("ZPL_SDK")]
        public static extern Int32 ZPL_SetChangeTilde(Int32 printer,char charactor);
        [DllImport("ZPL_SDK")]
        public static extern Int32 ZPL_GraphicBox(Int32 printer,Int32 xPos,Int32 yPos,Int32 width,Int32 height,Int32 thickness,Int32 rounding);
        [DllImport("ZPL_SDK")]
        public static extern Int32 ZPL_GraphicCircle(Int32 printer,Int32 xPos,Int32 yPos,Int32 diameter,Int32 thickness);
        [DllImport("ZPL_SDK")]
        public static extern Int32 ZPL_GraphicDiagonalLine(Int32 printer,Int32 xPos,Int32 yPos,Int32 orientation,Int32 width,Int32 height,Int32 thickness);
        [DllImport("ZPL_SDK")]
        public static extern Int32 ZPL_GraphicEllipse(Int32 printer,Int32 xPos,Int32 yPos,Int32 width,Int32 height,Int32 thickness);
        [DllImport("ZPL_SDK")]
        public static extern Int32 ZPL_PrintImage(Int32 printer,Int32 xPos,Int32 yPos,string imgName );
        [DllImport("ZPL_SDK")]
        public static extern Int32 ZPL_GraphicSymbol(Int32 printer,Int32 xPos,Int32 yPos,Int32 orientation,Int32 width,Int32 height,string type );
        [DllImport("ZPL_SDK")]
        public static extern Int32 ZPL_SetDiagnosticsMode(Int32 printer,Int32 isEnable);
        [DllImport("ZPL_SDK")]
        public static extern Int32 ZPL_SetPrintOrientation(Int32 printer,Int32 orientation);
        [DllImport("ZPL_SDK")]
        public static extern Int32 ZPL_SetPrintRate(Int32 printer,Int32 printSpeed,Int32 slewSpeed,Int32 backfeedSpeed);
        [DllImport("ZPL_SDK")]
        public static extern Int32 ZPL_SetPrintDarkness(Int32 printer,Int32 darkness);
        [DllImport("ZPL_SDK")]
        public static extern Int32 ZPL_PrintConfigurationLabel(Int32 printer);
        [DllImport("ZPL_SDK")]
        public static extern Int32 ZPL_GetPrinterStatus(Int32 printer, ref Int32 status);
        [DllImport("ZPL_SDK")]
        public static extern Int32 ZPL_SetPrintMode(Int32 printer,char mode, char prePeelSelect);
        [DllImport("ZPL_SDK")]
        public static extern Int32 ZPL_SetPrintQuantity(Int32 printer, Int32 totalQuantity, Int32 pauseAndCutValue, Int32 replicatesOfEachSerialNumber, char overridePauseCount);
        [DllImport("ZPL_SDK")]
        public static extern Int32 ZPL_RfidWrite(Int32 printer,char format,Int32 begin,Int32 size,Int32 memoryBlock,string text);
        [DllImport("ZPL_SDK")]
        public static extern Int32 ZPL_RfidRead(Int32 printer,char format,Int32 begin,Int32 size,Int32 memoryBlock,string headText,string tailText);
        [DllImport("ZPL_SDK")]
        public static extern Int32 ZPL_RfidCalibration(Int32 printer);
        /// <summary>
        /// Holds the handle between calls. It defaults to 0 until a creator call fills it, and
        /// copying this Int32 does not duplicate the native printer.
        /// </summary>
        public Int32 printer;
    }
}
