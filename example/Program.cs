using System;
using System.Collections.Generic;
using System.IO;

namespace CheckScan.Example
{
    /// <summary>
    /// Opens the scanner, scans and writes each check's MICR line and images: with the argument
    /// "batch" every check in the feeder, with a number N that many checks, with none one check.
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            ImageScan objScan = new ImageScan();
            try
            {
                Console.WriteLine(objScan.InitScanner());

                List<ScanImage> objChecks;
                if (args.Length == 0)
                    objChecks = objScan.ScanImage(false);
                else if (args[0] == "batch")
                    objChecks = objScan.ScanImage(true);
                else
                    objChecks = objScan.ScanImage(false, int.Parse(args[0]));

                int i = 0;
                foreach (ScanImage objCheck in objChecks)
                {
                    i++;
                    Console.WriteLine("Check " + i + ": " + objCheck.MICRText);
                    File.WriteAllBytes("check" + i + "-front.tif", Convert.FromBase64String(objCheck.FrontImage));
                    File.WriteAllBytes("check" + i + "-rear.tif", Convert.FromBase64String(objCheck.RearImage));
                }
                return 0;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                objScan.Exitscanner();
                return 1;
            }
        }
    }
}
