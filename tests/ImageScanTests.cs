/*
 * Tests ImageScan by giving each test a fresh temporary folder with a "feeder" subfolder, made the
 * current directory, where AddCheck drops the MICR and image files that the scanner then reads as
 * one check. Each test opens the scanner, scans, and checks the MICR text and base64-decoded
 * images against what AddCheck wrote. xUnit builds a new instance per test, so the constructor and
 * Dispose bracket every test with its own folder.
 */
using System;
using System.IO;
using System.Text;
using CheckScan;
using Xunit;

namespace CheckScan.Tests
{
    /// <summary>
    /// Runs ImageScan against the scanner's stand-in (stubs/useasy.c). The device and the current
    /// directory are one per process, so every test stays in this class.
    /// </summary>
    public class ImageScanTests : IDisposable
    {
        private readonly string strStartFolder = Directory.GetCurrentDirectory();
        /// <summary>
        /// A random name under the temp path keeps each test's folder empty at the start and apart
        /// from other runs.
        /// </summary>
        private readonly string strFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly ImageScan objScan = new ImageScan();

        public ImageScanTests()
        {
            Directory.CreateDirectory(Path.Combine(strFolder, "feeder"));
            Directory.SetCurrentDirectory(strFolder);
        }

        public void Dispose()
        {
            // The starting directory is restored before the delete so the process is no longer
            // inside the folder being removed.
            Directory.SetCurrentDirectory(strStartFolder);
            Directory.Delete(strFolder, true);
        }

        private static byte[] Image(string strName, string strSide)
        {
            // Starts with the little-endian TIFF header, then the name and side so every check's
            // front and back bytes differ.
            return Encoding.ASCII.GetBytes("II*\0" + strName + strSide + "\0\xff");
        }

        private static void AddCheck(string strName)
        {
            // The line is written with a CRLF ending, yet the assertions expect it without one, so
            // the scan trims the line ending.
            File.WriteAllText(Path.Combine("feeder", strName + ".micr"), "T" + strName + "T 0123456789O\r\n");
            File.WriteAllBytes(Path.Combine("feeder", strName + ".front.tif"), Image(strName, "front"));
            File.WriteAllBytes(Path.Combine("feeder", strName + ".back.tif"), Image(strName, "back"));
        }

        [Fact]
        public void InitScanner_OpensWithFeeder_ThrowsWithout()
        {
            Assert.Equal("Initializing:  complete.", objScan.InitScanner());

            Directory.Delete("feeder");
            var ex = Assert.Throws<Exception>(() => objScan.InitScanner());
            Assert.StartsWith("Error Initializing Scanner", ex.Message);
            Assert.EndsWith("No scanner is attached", ex.Message);
        }

        [Fact]
        public void ScanImage_ReturnsCountChecksInNameOrder()
        {
            // Added as c, a, b but read back as a then b: checks come in name order, and a count
            // of 2 stops before c.
            AddCheck("c");
            AddCheck("a");
            AddCheck("b");
            objScan.InitScanner();
            var checks = objScan.ScanImage(false, 2);

            Assert.Equal(2, checks.Count);
            Assert.Equal("TaT 0123456789O", checks[0].MICRText);
            Assert.Equal("TbT 0123456789O", checks[1].MICRText);
            Assert.Equal(Image("a", "front"), Convert.FromBase64String(checks[0].FrontImage));
            Assert.Equal(Image("b", "back"), Convert.FromBase64String(checks[1].RearImage));

            // The feeder running empty after a check ends the scan with what came.
            Directory.Delete("feeder", true);
            Directory.CreateDirectory("feeder");
            AddCheck("d");
            objScan.InitScanner();
            Assert.Equal("TdT 0123456789O", Assert.Single(objScan.ScanImage(false, 2)).MICRText);
        }

        [Fact]
        public void ScanImage_Batch_ReturnsEveryCheck()
        {
            AddCheck("a");
            AddCheck("b");
            AddCheck("c");
            objScan.InitScanner();
            var checks = objScan.ScanImage(true);

            Assert.Equal(3, checks.Count);
            // The third check in a batch is c, again following name order rather than the order
            // added.
            Assert.Equal("TcT 0123456789O", checks[2].MICRText);
            Assert.Equal(Image("c", "front"), Convert.FromBase64String(checks[2].FrontImage));
        }

        [Fact]
        public void ScanImage_EmptyFeeder_ThrowsItsMessage()
        {
            objScan.InitScanner();
            var ex = Assert.Throws<Exception>(() => objScan.ScanImage(false));
            Assert.Equal("No Documents in track, Please fill the document tray and re-scan it.", ex.Message);

            // The throw closed the scanner, so the next scan finds it closed and returns nothing.
            Assert.Empty(objScan.ScanImage(false));
        }

        [Fact]
        public void Exitscanner_ClosesTheDevice()
        {
            objScan.InitScanner();
            objScan.Exitscanner();
            // Scanning after Exitscanner returns an empty list instead of throwing.
            Assert.Empty(objScan.ScanImage(false));
        }
    }
}
