/*
 * Tests the zpl_dll calls against a local Printer. Most tests pass calls to Job and compare the
 * ZPL text the printer received with an exact string. ConnectRefusesMistakes checks nonzero return
 * codes instead, and Status checks the parsed status value.
 */
using System.Text;
using Xunit;
using static ZPLDemo.zpl_dll;

namespace ZPLDemo;

public class ZplTests
{
    /// <summary>
    /// xUnit creates a new class instance for each test, so each test gets its own listener and
    /// port.
    /// </summary>
    readonly Printer printer = new();

    // Runs the calls on the stand-in printer; gives what it received.
    string Job(params Func<int, int>[] calls)
    {
        int handle = 0;
        Assert.Equal(0, PrinterCreator(ref handle, "ZPL"));
        Assert.Equal(0, PortOpen(handle, printer.Setting));
        Assert.All(calls, call => Assert.Equal(0, call(handle)));
        Assert.Equal(0, PortClose(handle));
        Assert.Equal(0, PrinterDestroy(handle));
        // The listener stores a job only after that connection's reads end, so the job is taken
        // after PortClose. TryTake waits up to 5000 ms.
        Assert.True(printer.Jobs.TryTake(out var text, 5000));
        return text;
    }

    [Fact]
    public void ConnectRefusesMistakes()
    {
        int handle = PrinterCreatorS("ZPL");
        // A setting with no port gives a nonzero result, and so does starting a format on that
        // handle afterward.
        Assert.NotEqual(0, PortOpen(handle, "127.0.0.1"));
        Assert.NotEqual(0, ZPL_StartFormat(handle));
        Assert.Equal(0, PrinterDestroy(handle));
        // After PrinterDestroy, the handle fails to open a port even with a valid setting.
        Assert.NotEqual(0, PortOpen(handle, printer.Setting));
    }

    [Fact]
    public void RawIO()
    {
        var answer = new byte[99];
        int read = 0;
        // The listener answers once the text it has received ends in ~HS, which fills answer and
        // read.
        Assert.Equal("^XA~HS", Job(p => WriteData(p, "^XA"u8.ToArray(), 3), p => DirectIO(p, "~HS"u8.ToArray(), 3, answer, 99, ref read)));
        Assert.StartsWith("\u0002030,", Encoding.ASCII.GetString(answer, 0, read));
    }

    [Fact]
    public void Label()
    {
        // The expected text shows how the arguments map. Font 10 becomes A and rotation 0 becomes
        // N. The size arguments 3 and 4 appear as 4,3. Font 0 with rotation 1 gives ^A0R.
        Assert.Equal("^XA^CI28^FO1,2^AAN,4,3^FDa,b^FS^FO1,2^A0R,4,3^TBR,5,6^FDc^FS^XZ", Job(ZPL_StartFormat, p => ZPL_SetChangeFontEncoding(p, 28),
            p => ZPL_Text(p, 1, 2, 10, 0, 3, 4, "a,b"), p => ZPL_Text_Block(p, 1, 2, 0, 1, 3, 4, 5, 6, "c"), ZPL_EndFormat));
    }

    [Fact]
    public void Barcodes()
    {
        // Rotation 1 gives ^B3R, and the three flag characters are reordered in the output. The QR
        // argument 300 appears as 3.
        Assert.Equal("^FO1,2^BY3^B3R,Y,4,N,Y^FDa^FS^FO1,2^BQN,2,3,Q,7^FDQA,e^FS",
            Job(p => ZPL_BarCode39(p, 1, 2, 1, 3, 4, 'N', 'Y', 'Y', "a"), p => ZPL_QRCode(p, 1, 2, 0, 2, 300, 'Q', 7, "e")));
    }

    [Fact]
    public void Graphics()
    {
        // The diagonal line's orientation argument of 1 ends its command with L.
        Assert.Equal("^FO1,2^GB3,4,5,B,6^FS^FO1,2^GD3,4,5,B,L^FS", Job(p => ZPL_GraphicBox(p, 1, 2, 3, 4, 5, 6), p => ZPL_GraphicDiagonalLine(p, 1, 2, 1, 3, 4, 5)));
    }

    [Fact]
    public void ChangedCharactersAreUsed()
    {
        // After ^CC%, ^CD; and ^CT#, later commands use % as the caret, ; as the separator and #
        // as the tilde. The field data a,^~ is sent unchanged.
        Assert.Equal("^CC%%CD;%CT#%FO1;2%A0N;4;3%FDa,^~%FS#WC", Job(p => ZPL_SetChangeCaret(p, '%'), p => ZPL_SetChangeDelimiter(p, ';'),
            p => ZPL_SetChangeTilde(p, '#'), p => ZPL_Text(p, 1, 2, 0, 0, 3, 4, "a,^~"), ZPL_PrintConfigurationLabel));
    }

    [Fact]
    public void Settings()
    {
        // Darkness 5 is padded to ~SD05.
        Assert.Equal("~JD~SD05^PQ3,0,1,N", Job(p => ZPL_SetDiagnosticsMode(p, 1), p => ZPL_SetPrintDarkness(p, 5), p => ZPL_SetPrintQuantity(p, 3, 0, 1, 'N')));
    }

    [Fact]
    public void Status()
    {
        int status = 0;
        // With paper out and head open set and the other flags at 0, the parsed status is expected
        // to be 5.
        printer.PaperOut = printer.HeadOpen = 1;
        Job(p => ZPL_GetPrinterStatus(p, ref status));
        Assert.Equal(5, status);
    }

    [Fact]
    public void Rfid()
    {
        // The read's field number 1 appears in both ^FN1 and ^HV1, and calibration is sent as ^HR.
        Assert.Equal("^RFW,H,0,4,1^FDa^FS^RFR,A,2,8,1^FN1^FS^HV1,8,b,c^FS^HR",
            Job(p => ZPL_RfidWrite(p, 'H', 0, 4, 1, "a"), p => ZPL_RfidRead(p, 'A', 2, 8, 1, "b", "c"), ZPL_RfidCalibration));
    }
}
