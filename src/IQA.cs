/*
 * Declares the bit masks, limit values and result positions that go with USE_IQA, a single image
 * quality call in useasy.dll. A caller ORs test flags into iIQA, passes front and back image file
 * names, and gets a return code, a status through iIQAStatus and results through piIQAResults.
 * Each threshold constant shares its name, minus Test, with the flag that selects that check. The
 * class holds no state; everything in it is const or static extern.
 */
using System.Runtime.InteropServices;
using System.Text;


namespace CheckScan
{
	/********************************************************/
	/*                                                      */
	/*                     IQA.h                            */
	/*                                                      */
	/*    Declarations and structures used by the           */
	/*    Image Quality Assurance library.                  */
	/*                                                      */
	/********************************************************/

	class IQA
	{
		/********************************************************/
		/*                     Constants                        */
		/********************************************************/

		// Selecting the tests
		// If you don't know what one of these does, don't mess with it
		public const int FSB_TestLengthMinimum = 0x01;
		/// <summary>
		/// Each single test flag is its own power of two, from 0x01 up to 0x800000, so flags
		/// combine with | and are checked with &amp;; for example FSB_TestLengthMinimum |
		/// FSB_TestFrontSkew is 0x1001.
		/// </summary>
		public const int FSB_TestLengthMaximum = 0x02;
		public const int FSB_TestHeightMinimum = 0x04;
		public const int FSB_TestHeightMaximum = 0x08;
		public const int FSB_TestFrontLowerRightCorner = 0x10;
		public const int FSB_TestBackLowerLeftCorner = 0x20;
		public const int FSB_TestFrontUpperRightCorner = 0x40;
		public const int FSB_TestFrontUpperLeftCorner = 0x80;
		public const int FSB_TestFrontLowerLeftCorner = 0x100;
		public const int FSB_TestBackUpperRightCorner = 0x200;
		public const int FSB_TestBackUpperLeftCorner = 0x400;
		public const int FSB_TestBackLowerRightCorner = 0x800;
		public const int FSB_TestFrontSkew = 0x1000;
		public const int FSB_TestDarknessFrontMinimum = 0x2000;
		public const int FSB_TestDarknessFrontMaximum = 0x4000;
		public const int FSB_TestDarknessBackMinimum = 0x8000;
		public const int FSB_TestDarknessBackMaximum = 0x10000;
		public const int FSB_TestFrontNoiseDensity = 0x20000;
		public const int FSB_TestBackNoiseDensity = 0x40000;
		public const int FSB_TestSizeFrontMinimum = 0x80000;
		public const int FSB_TestSizeFrontMaximum = 0x100000;
		public const int FSB_TestSizeBackMinimum = 0x200000;
		public const int FSB_TestSizeBackMaximum = 0x400000;
		/// <summary>
		/// FSB_TestImageError, the highest bit, is the only single flag left out of every combined
		/// mask below, including FSB_TestALL.
		/// </summary>
		public const int FSB_TestImageError = 0x800000;
		/// <summary>
		/// Thirteen flags summing to 0x1A70DF: length, height, front size, front darkness, front
		/// noise, skew and three front corners; FSB_TestFrontLowerLeftCorner (0x100) is not among
		/// them and is selected only through FSB_TestRaw or FSB_TestALL.
		/// </summary>
		public const int FSB_TestFront =
			FSB_TestFrontNoiseDensity |
			FSB_TestDarknessFrontMaximum |
			FSB_TestDarknessFrontMinimum |
			FSB_TestFrontSkew |
			FSB_TestFrontLowerRightCorner |
			FSB_TestFrontUpperRightCorner |
			FSB_TestFrontUpperLeftCorner |
			FSB_TestHeightMaximum |
			FSB_TestHeightMinimum |
			FSB_TestLengthMaximum |
			FSB_TestLengthMinimum |
			FSB_TestSizeFrontMaximum |
			FSB_TestSizeFrontMinimum;
		/// <summary>
		/// Nine flags: back darkness, back noise, back size, three back corners and also
		/// FSB_TestFrontLowerRightCorner (0x10); FSB_TestBackLowerLeftCorner is not in this set.
		/// </summary>
		public const int FSB_TestBack =
			FSB_TestFrontLowerRightCorner |
			FSB_TestBackLowerRightCorner |
			FSB_TestBackNoiseDensity |
			FSB_TestBackUpperLeftCorner |
			FSB_TestBackUpperRightCorner |
			FSB_TestDarknessBackMaximum |
			FSB_TestDarknessBackMinimum |
			FSB_TestSizeBackMaximum |
			FSB_TestSizeBackMinimum;
		/// <summary>
		/// Fifteen flags: all eight corners, skew, both darkness pairs and both noise tests, with
		/// no length, height, size or image error flag.
		/// </summary>
		public const int FSB_TestRaw =
			FSB_TestFrontLowerRightCorner |
			FSB_TestBackLowerLeftCorner |
			FSB_TestFrontUpperRightCorner |
			FSB_TestFrontUpperLeftCorner |
			FSB_TestFrontLowerLeftCorner |
			FSB_TestBackUpperRightCorner |
			FSB_TestBackUpperLeftCorner |
			FSB_TestBackLowerRightCorner |
			FSB_TestFrontSkew |
			FSB_TestDarknessBackMaximum |
			FSB_TestDarknessBackMinimum |
			FSB_TestDarknessFrontMaximum |
			FSB_TestDarknessFrontMinimum |
			FSB_TestBackNoiseDensity |
			FSB_TestFrontNoiseDensity;
		/// <summary>
		/// Twenty-three flags, every single test except FSB_TestImageError, so the value is
		/// 0x7FFFFF.
		/// </summary>
		public const int FSB_TestALL =
			FSB_TestBackNoiseDensity |
			FSB_TestDarknessBackMaximum |
			FSB_TestDarknessBackMinimum |
			FSB_TestFrontNoiseDensity |
			FSB_TestDarknessFrontMaximum |
			FSB_TestDarknessFrontMinimum |
			FSB_TestFrontSkew |
			FSB_TestBackLowerRightCorner |
			FSB_TestBackUpperLeftCorner |
			FSB_TestBackUpperRightCorner |
			FSB_TestFrontLowerLeftCorner |
			FSB_TestFrontLowerRightCorner |
			FSB_TestFrontUpperRightCorner |
			FSB_TestFrontUpperLeftCorner |
			FSB_TestBackLowerLeftCorner |
			FSB_TestHeightMaximum |
			FSB_TestHeightMinimum |
			FSB_TestLengthMaximum |
			FSB_TestLengthMinimum |
			FSB_TestSizeBackMaximum |
			FSB_TestSizeBackMinimum |
			FSB_TestSizeFrontMaximum |
			FSB_TestSizeFrontMinimum;

		// Thresholds for length, height, skew, size and darkness
		//  The BAI2 format defines a check as 6 inches by 2.75 inches.
		//  The thresholds are specified in 1000ths of an inch.
		//  If you don't know what one of these does, don't mess with it
		public const int FSB_LengthMinimum = 41000;
		/// <summary>
		/// Each limit pairs with the flag of the same name plus Test, and each minimum sits below
		/// its maximum, e.g. front darkness 90 to 9000 and back size 250 to 200000. USE_IQA takes
		/// only the flag mask, so these values are not arguments to it.
		/// </summary>
		public const int FSB_LengthMaximum = 105000;
		public const int FSB_HeightMinimum = 17520;
		public const int FSB_HeightMaximum = 100000;
		public const int FSB_FrontLowerRightCorner = 8000;
		public const int FSB_BackLowerLeftCorner = 8000;
		public const int FSB_FrontUpperRightCorner = 10000;
		public const int FSB_FrontUpperLeftCorner = 10000;
		public const int FSB_FrontLowerLeftCorner = 10000;
		public const int FSB_BackUpperRightCorner = 30000;
		public const int FSB_BackUpperLeftCorner = 30000;
		public const int FSB_BackLowerRightCorner = 30000;
		public const int FSB_FrontSkew = 287200;/*.75°*/
		public const int FSB_DarknessFrontMinimum = 90;
		public const int FSB_DarknessFrontMaximum = 9000;
		public const int FSB_DarknessBackMinimum = 38;
		public const int FSB_DarknessBackMaximum = 9800;
		public const int FSB_FrontNoiseDensity = 5852;
		public const int FSB_BackNoiseDensity = 5852;
		public const int FSB_SizeFrontMinimum = 250;
		public const int FSB_SizeFrontMaximum = 200000;
		public const int FSB_SizeBackMinimum = 250;
		public const int FSB_SizeBackMaximum = 200000;

		/// <summary>
		/// Positions 0 through 13 naming the values USE_IQA reports through piIQAResults, so a
		/// caller reads, for instance, the height at position 1.
		/// </summary>
		public const int IQARESULTS_WIDTH = 0;
		public const int IQARESULTS_HEIGHT = 1;
		public const int IQARESULTS_RES = 2;
		public const int IQARESULTS_FCOMPSIZE = 3;
		public const int IQARESULTS_BCOMPSIZE = 4;
		public const int IQARESULTS_FDARKNESS = 5;
		public const int IQARESULTS_BDARKNESS = 6;
		public const int IQARESULTS_SPOTS = 7;
		public const int IQARESULTS_INTERNALSPOTS = 8;
		public const int IQARESULTS_SKEWANGLEDEGRESSES = 9;
		public const int IQARESULTS_TOPLEFTCONVER = 10;
		public const int IQARESULTS_TOPRIGHTCONVER = 11;
		public const int IQARESULTS_BOTLEFTCONVER = 12;
		public const int IQARESULTS_BOTRIGHTCONVER = 13;

		/// <summary>
		/// ExactSpelling binds the entry point by exactly this name, CharSet.Ansi marshals both
		/// StringBuilder file names as single-byte ANSI strings, and SetLastError keeps the native
		/// error for Marshal.GetLastWin32Error; the two ref parameters let the native side write
		/// into the caller's variables.
		/// </summary>
		[DllImport("useasy.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		public static extern int USE_IQA(StringBuilder szFrontFileName,
				StringBuilder szBackFileName, int iIQA, ref int iIQAStatus, ref int piIQAResults);

	}
}
