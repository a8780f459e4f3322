/*
 * Drives a check scanner through the USEASY native calls and returns each scanned document as
 * Base64 front and rear images plus MICR text. InitScanner opens the device with USE_Init and
 * turns a failing status into an English message before throwing. ScanImage then sets automatic
 * MICR format, optionally switches to batch mode, and loops USE_Scan, pulling each side with
 * USE_GetImage through GetImageBase64String. ScanImage calls USE_Exit both when it finishes and
 * before throwing a scan error, with GetErrorMessage supplying that error's text.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace CheckScan
{
    public class ImageScan
    {

        public string InitScanner()
        {
            int lpInt = 0, iStatus = 0;

            string strReturnMessage;

            StringBuilder lpVendorID = new StringBuilder(100);
            StringBuilder lpBuffer = new StringBuilder(100);

            iStatus = 0;
            lpVendorID.Length = 0;

            strReturnMessage = "Initializing:  Please wait.";

            iStatus = USEASY.USE_Init(lpVendorID);
            if (iStatus != USEASY.USE_OKAY)
            {
                // Turns the status into text by asking GetInfo for code + the offset for English
                // error messages.
                USEASY.USE_GetInfo(iStatus + USEASY.USE_ENGLISHERROROFFSET, lpBuffer, ref lpInt);
                // With USE_ERROR_NOSCANNER (9) the text query uses 1009; any failure throws here,
                // so a caller only ever gets the completion text as a return value.
                strReturnMessage = "Error Initializing Scanner, Exit, then turn on or attach scanner:  " + lpBuffer;
                throw (new Exception(strReturnMessage));
            }
            else
                strReturnMessage = "Initializing:  complete.";

            return strReturnMessage;

        }

        public void Exitscanner()
        {
            USEASY.USE_Exit(USEASY.USE_OKAY);
        }


        /// <summary>
        /// When isBatch is false, count is how many documents to scan; with count 0 the loop never
        /// runs and an empty list comes back after USE_Exit. In batch mode count is only the
        /// starting limit.
        /// </summary>
        public List<ScanImage> ScanImage(bool isBatch, int count = 1)
        {
            List<ScanImage> objModel = new List<ScanImage>();

            int lpiScanMode = 0;

            int lpFrontSize = 0;
            int lpReverseSize = 0;
            int ipFrontGraySize = 0;
            int ipReverseGraySize = 0;
            int lpUVSize = 0;

            StringBuilder lpBuffer = new StringBuilder(100);
            StringBuilder lpMICRBuffer = new StringBuilder(100);

            string strErrorDescription = "";
            int iDocumentLimit = count;
            int i = 0;
            int iState = 0;
            lpiScanMode = 0;
            USEASY.USE_SetParam(USEASY.USE_MICRFORMAT, USEASY.USE_AUTO_MICRFORMAT);
            // If this read fails, iState is not USE_OKAY, so the scan loop is skipped and the
            // method returns an empty list.
            iState = USEASY.USE_GetInfo(USEASY.USE_SCANMODE, lpBuffer, ref lpiScanMode);
            lpiScanMode &= USEASY.USE_SCANMODE_SCANBATCH;

            lpFrontSize = 0;
            lpReverseSize = 0;
            ipFrontGraySize = 0;
            ipReverseGraySize = 0;
            lpUVSize = 0;

            if (isBatch)
                USEASY.USE_SetParam(USEASY.USE_SCANMODE, USEASY.USE_SCANMODE_SCANBATCH);
            i = 0;
            // In batch mode iDocumentLimit grows by one with each scanned document, staying ahead
            // of i, so the loop ends only on a non-OK status; e.g. with count 1, after the first
            // document i is 1 and the limit is 2.
            while (iState == USEASY.USE_OKAY && iDocumentLimit > i)
            {
                iState = USEASY.USE_Scan(lpMICRBuffer, ref lpFrontSize,
                    ref lpReverseSize, ref ipFrontGraySize, ref ipReverseGraySize, ref lpUVSize);

                if (iState != USEASY.USE_OKAY)
                {
                    // An empty feeder after at least one document is the normal end of a batch and
                    // leaves through the break to USE_Exit below; an empty feeder before any
                    // document falls through to the error path.
                    if (iState == USEASY.USE_ERROR_FEEDER_EMPTY && i > 0)
                    {
                        break;
                    }
                    // Codes outside 0 to 25 become USE_ERROR_UNKNOWN (15), so
                    // USE_ERROR_UNAVAILABLE (26) is reported with the default text.
                    if (iState < USEASY.USE_OKAY || iState > USEASY.USE_ERROR_STOPPED)
                    {
                        iState = USEASY.USE_ERROR_UNKNOWN;
                    }

                    strErrorDescription = this.GetErrorMessage(iState);

                    // The device is closed before the throw, as after a successful scan.
                    USEASY.USE_Exit(USEASY.USE_OKAY);
                    throw (new Exception(strErrorDescription));
                }
                else
                {
                    // Index 1 is read as the front and 2 as the rear, each buffer sized from the
                    // byte counts this USE_Scan just returned; lpMICRBuffer holds the MICR line of
                    // the same scan.
                    objModel.Add(new ScanImage
                    {
                        FrontImage = GetImageBase64String(1, lpFrontSize, i, 0),
                        RearImage = GetImageBase64String(2, lpReverseSize, i, 0),
                        MICRText = lpMICRBuffer.ToString()
                    });
                    if (isBatch)
                    {
                        iDocumentLimit++;
                    }
                    i++;
                }
            }
            USEASY.USE_Exit(USEASY.USE_OKAY);
            return objModel;
        }

        /// <summary>
        /// Allocates exactly iImageSize bytes for USE_GetImage to fill, then encodes them as
        /// Base64; a negative size makes the allocation throw OverflowException.
        /// </summary>
        private string GetImageBase64String(int iImageIndex, int iImageSize, int iCurrentDocument, int iWindow)
        {           
            int iState = 0;

            byte[] bImageBuffer = new byte[iImageSize];

            iState = USEASY.USE_GetImage(iImageIndex, bImageBuffer);

            return Convert.ToBase64String(bImageBuffer);
        }

        /// <summary>
        /// Maps seven scanner codes to advice for the user; any other code, including
        /// USE_ERROR_UNKNOWN and USE_ERROR_DOUBLEFEED, keeps the default retry message.
        /// </summary>
        private string GetErrorMessage(int iStatus)
        {
            var strErrorDescription = "Unknown error, Please try again.";
            switch (iStatus)
            {
                case USEASY.USE_ERROR_FEEDER_EMPTY:
                    strErrorDescription = "No Documents in track, Please fill the document tray and re-scan it.";
                    break;
                case USEASY.USE_ERROR_JAM:
                    strErrorDescription = "Scanner JAM, Please clear the scanner and re-scan it.";
                    break;

                case USEASY.USE_ERROR_SCANSIZE:
                    strErrorDescription = "Image is under size or over size. Pull the check and re-scan it";
                    break;

                case USEASY.USE_ERROR_BLOCK_SENSOR:
                    strErrorDescription = "Blocked Sensor. Pull the check and re-scan it";
                    break;

                case USEASY.USE_ERROR_ENDORSE_ERROR:
                    strErrorDescription = "Endorsement Error. Pull the check and re-scan it";
                    break;

                case USEASY.USE_ERROR_NOSCANNER:
                    strErrorDescription = "No Scanner Found. Turn on or attach scanner";
                    break;

                case USEASY.USE_ERROR_NOCONNECTION:
                    strErrorDescription = "Unable to connect to scanner, Check scanner and installed software.";
                    break;
            }

            return strErrorDescription;
        }
    }


    /// <summary>
    /// One scanned document: Base64 of the front and rear image bytes as USE_GetImage filled them,
    /// and the MICR text read during the same USE_Scan.
    /// </summary>
    public class ScanImage
    {
        public string FrontImage { get; set; }
        public string RearImage { get; set; }
        public string MICRText { get; set; }

    }
}
