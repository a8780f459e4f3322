using System;
using System.Runtime.InteropServices;
using System.Text;

namespace CheckScan
{
	/********************************************************/
	/*                                                      */
	/*                  USEasyNET.h                         */
	/*                                                      */
	/*    USEasy functions and structures used to           */
	/*    control the USP-260, USP-270, and the Transax     */
	/*                                                      */
	/********************************************************/

	class USEASY
	{

		//***************** USE_GetInfo Parameter Values

		//parameter is a string
		public const int USE_SCANNERMODEL = 1;

		//parameter is a string
		public const int USE_SERIALNUMBER = 2;

		//USE_GetInfo indicates veracity using pointed to int
		public const int USE_UV_SUPPORTED = 3;

		//USE_GetInfo gets the resolutions supported as bit flags set on an int
		public const int USE_DPI_SUPPORTED = 4;
		/// <summary>
		/// Bit flags reported for USE_DPI_SUPPORTED; more than one resolution can be set at once.
		/// </summary>
		public const int USE_DPI_SUPPORTED_200 = 0x1;
		public const int USE_DPI_SUPPORTED_240 = 0x2;
		public const int USE_DPI_SUPPORTED_300 = 0x4;
		public const int USE_DPI_SUPPORTED_600 = 0x8;
		public const int USE_DPI_SUPPORTED_100 = 0x10;
		public const int USE_DPI_SUPPORTED_120 = 0x20;
		public const int USE_DPI_SUPPORTED_150 = 0x40;

		//USE_GetInfo indicates veracity using pointed to int
		public const int USE_AUTOFEEDAVAILABLE = 5;

		//USE_GetInfo indicates number of checks present in feeder
		public const int USE_CHECKSINFEEDER = 6;

		//USE_GetInfo returns standard error code of last error
		public const int USE_LASTERROR = 7;

		//USE_GetInfo, string pointer filled appropriately, used internally
		public const int USE_PRODUCTID = 8;

		//USE_GetInfo, string pointer filled appropriately, used internally
		public const int USE_VENDORID = 9;

		//USE_GetInfo status of Endorsement functions
		public const int USE_ENDORSESTATUS = 11;
		/// <summary>
		/// Bits of the int returned for USE_ENDORSESTATUS.
		/// </summary>
		public const int USE_ENDORSESTATUSAVAILABLE = 0x1;
		public const int USE_ENDORSESTATUSENABLED = 0x2;
		public const int USE_ENDORSESTATUSCARTRIDGE = 0x4;

		//returns the number of output pockets
		public const int USE_OUTPUTPOCKETS = 12;

		//returns the number of input tracks
		public const int USE_INPUTTRACKS = 13;

		//returns an integer where the top short is major version number
		//and the bottom short is minor version number.
		public const int USE_INTERFACEVERSIONNUMBER = 14;

		//This wil return the full MICR line after a scan,
		//it will return a string of length 27 in lp szBuffer if
		//country is defined as USA.
		public const int USE_OCRMICR = 15;

		//This will return the average confidence of the OCR'ed MICR.
		//It will return a string of the percentage of uncertainty plus one
		//character C or E.  The C is for CMC7 or E13B depending on the
		//type of MICR format that you are using.
		public const int USE_OCRCONFIDENCE = 16;

		//returns 1 for true (bit) if the scanner has color scanning capability.
		public const int USE_COLOR_SUPPORTED = 17;

		//set value
		public const int USE_MICRFORMAT = 32;
		/// <summary>
		/// Values for USE_MICRFORMAT; ScanImage sets USE_AUTO_MICRFORMAT before every scan.
		/// </summary>
		public const int USE_E13B_MICRFORMAT = 0x1;
		public const int USE_CMC7_MICRFORMAT = 0x2;
		public const int USE_AUTO_MICRFORMAT = 0x4;

		//setting disables or enables double feed check
		public const int USE_DOUBLEFEEDENABLED = 33;

		//setting sets sort option: POCKET1, POCKET2, POCKET3, MICR
		public const int USE_SORTOPTION = 34;
		/// <summary>
		/// POCKET1 to POCKET3 are plain numbers 1 to 3, so they cannot be combined with OR. MICR is
		/// bit 0x8.
		/// </summary>
		public const int USE_SORTOPTIONPOCKET1 = 0x1;
		public const int USE_SORTOPTIONPOCKET2 = 0x2;
		public const int USE_SORTOPTIONPOCKET3 = 0x3;
		public const int USE_SORTOPTIONMICR = 0x8;

		//setting enables or disables TIFF or BMP images
		public const int USE_BMP = 35;

		//setting enables or enables kiosk mode
		public const int USE_KIOSKMODE = 36;

		//setting enables or disables the use of TIFFs with UV data in them
		public const int USE_UVFORMAT = 37;

		//sets the threshold method to use to determine black and white pixels based on grayscale
		public const int USE_THRESHOLDMETHODFRONT = 38;

		//sets the threshold method to use to determine black and white pixels based on grayscale
		public const int USE_THRESHOLDMETHODBACK = 39;

		//sets the threshold method to use to determine black and white pixels based on simple calculation
		public const int USE_THRESHOLDSIMPLEFRONT = 40;

		//sets the threshold method to use to determine black and white pixels based on simple calculation
		public const int USE_THRESHOLDSIMPLEBACK = 41;

		//sets the threshold method to use to find the edge of the check based on edge determination
		public const int USE_THRESHOLDEDGEFRONT = 42;

		//sets the threshold method to use to find the edge of the check based on edge determination
		public const int USE_THRESHOLDEDGEBACK = 43;

		//sets the scanner scanning resolution in DPI (or dots per inch)
		public const int USE_DPI = 44;

		//sets the desired scan mode type, current options available are bitonal, grayscale, and color.
		public const int USE_SCANMODE = 45;
		/// <summary>
		/// Values for USE_SCANMODE. SCANBATCH is meant to be set alongside a colour mode.
		/// </summary>
		public const int USE_SCANMODE_BW = 0x1;
		public const int USE_SCANMODE_GRAY = 0x2;
		public const int USE_SCANMODE_COLOR = 0x4;
		public const int USE_SCANMODE_UV = 0x8;
		public const int USE_SCANMODE_SCANBATCH = 0x10; //set in addition to color

		//sets scanner into kiosk mode, doesn't talk to the device
		public const int USE_SETKIOSKMODE = 46;

		//sets debugging mode on and off
		public const int USE_DEBUGMODE = 47;
		/// <summary>
		/// Debug mode flag sent with USE_DEBUGMODE.
		/// </summary>
		public const int USE_DEBUGMODE_OUTPUTDEBUGSTRING = 0x4;

		//sets variable to allow feeding off if 1 (else 0), defaults to 0
		public const int USE_QUITFEEDING = 48;

		//sets automatic ejection of card
		public const int USE_AUTOEJECT = 49;

		//MICR character 0-15 set to string defined in lp szBuffer
		public const int USE_MICR0 = 128;
		/// <summary>
		/// Parameter ids follow on from USE_MICR0, so USE_MICR0 + n selects character n, where n is
		/// 0 to 15.
		/// </summary>
		public const int USE_MICR1 = 129;
		public const int USE_MICR2 = 130;
		public const int USE_MICR3 = 131;
		public const int USE_MICR4 = 132;
		public const int USE_MICR5 = 133;
		public const int USE_MICR6 = 134;
		public const int USE_MICR7 = 135;
		public const int USE_MICR8 = 136;
		public const int USE_MICR9 = 137;
		public const int USE_MICR10 = 138;
		public const int USE_MICR11 = 139;
		public const int USE_MICR12 = 140;
		public const int USE_MICR13 = 141;
		public const int USE_MICR14 = 142;
		public const int USE_MICR15 = 143;

		//USE error return codes >= 1000 are out of 485 adapter range
		public const int USE_ENGLISHERROROFFSET = 1000;
		/// <summary>
		/// Device status codes. GetInfo is asked for code + USE_ENGLISHERROROFFSET to get message
		/// text, as InitScanner does.
		/// </summary>
		public const int USE_OKAY = 0;
		public const int USE_SUCCESS = USE_OKAY;
		public const int USE_ERROR_FEEDER_EMPTY = 1;
		public const int USE_ERROR_JAM = 2;
		public const int USE_ERROR_DOUBLEFEED = 3;
		public const int USE_ERROR_MISFEED = 4;
		public const int USE_ERROR_SCANSIZE = 5;
		public const int USE_ERROR_BLOCK_SENSOR = 6;
		public const int USE_ERROR_ENDORSE_ERROR = 7;
		public const int USE_ERROR_COMMAND_SEQ = 8;
		public const int USE_ERROR_NOSCANNER = 9;
		public const int USE_ERROR_NOCONNECTION = 10;
		public const int USE_ERROR_BADPARAM = 11;
		public const int USE_ERROR_INVALIDSETTING = 12;
		public const int USE_ERROR_MEMORY = 13;
		public const int USE_ERROR_TIMEOUT = 14;
		public const int USE_ERROR_UNKNOWN = 15;
		public const int USE_ERROR_NOIMAGE = 16;
		public const int USE_FAILURE = 17;
		public const int USE_ERROR_COMMUNICATION_SEND = 18;
		public const int USE_ERROR_COMMUNICATION_REC = 19;
		public const int USE_ERROR_LIBRARY = 20;
		public const int USE_BAD_FILE = 21;
		public const int USE_HARDWARE = 22;
		public const int USE_ABORTED = 23;
		public const int USE_ERROR_POCKETFULL = 24;
		public const int USE_ERROR_STOPPED = 25;
		public const int USE_ERROR_UNAVAILABLE = 26;
		//added as of Version 1.9 for callback feature "OnPacket".
		//  If the parameter you are supplying for int pFlags on the OnPacket the
		//  value should be one of the following.
		public const int USE_CONTINUE_SCAN = 0;
		/// <summary>
		/// Flag values for the OnPacket callback; USE_CONTINUE_SCAN equals 0.
		/// </summary>
		public const int USE_STOP_SCAN = 1;
		public const int USE_ABORT_SCAN = 2;

		//custom functions

		[DllImport("useasy.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int USE_GetInfo(int iParameter, StringBuilder szBuffer, ref int piValue);

		/// <summary>
		/// Every call in this class returns a USE_ status code, and 0 means success.
		/// </summary>
		[DllImport("useasy.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int USE_SetParam(int iParameter, int iValue);

		[DllImport("useasy.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int USE_Eject(int iPocket);

		[DllImport("useasy.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int USE_Clean(int iMode);

		/// <summary>
		/// The size arguments receive the byte count of each image; ScanImage uses these counts to
		/// size its USE_GetImage buffers.
		/// </summary>
		[DllImport("useasy.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int USE_Scan(StringBuilder szMICR, ref int piSizeFrontTiff, ref int piSizeBackTiff,
										ref int piSizeFrontGrayscale, ref int piSizeBackGrayscale, ref int piSizeFrontUVImage);

		/// <summary>
		/// bImageBuffer must be allocated by the caller with room for the whole image, at the size
		/// USE_Scan reported.
		/// </summary>
		[DllImport("useasy.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int USE_GetImage(int iIndex, byte[] bImageBuffer);

		/// <summary>
		/// szEndorsement is passed by ref to a single byte, so the caller passes the first byte of
		/// the bitmap array.
		/// </summary>
		[DllImport("useasy.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int USE_SetEndorsement(int iOffset, int iIndex, ref byte szEndorsement);
		//note: lp szEndorsement bitmap must have a width that is a multiple of 8.

		[DllImport("useasy.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int USE_Init(StringBuilder szOptions);

		/// <summary>
		/// ImageScan calls this with 0 at the end of every scan, so the next scan must start with
		/// InitScanner.
		/// </summary>
		[DllImport("useasy.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int USE_Exit(int iOption);

		//note: pass only functions not members of a function to the prototype

		//function ptr is pointer to function to be called back
		[DllImport("useasy.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int USE_SetCallback(int iIndex, [MarshalAs(UnmanagedType.FunctionPtr)] Delegate funcCallBack);
		//returns a value that is one of the following: USE_CONTINUSCAN, USE_STOPSCAN or
		//  USE_ABORTSCAN.
	}
}
