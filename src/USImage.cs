/*
 * Declares P/Invoke bindings to the native USImage.DLL, together with named integer codes grouped
 * by the kind of argument or status they sit beside. Most image calls exchange a typUSImage by
 * reference. That struct holds only int and IntPtr fields in sequential order, so it is blittable:
 * the marshaler pins the caller's copy and native writes land in it directly. Every extern binds
 * lazily, so a missing DLL or entry point raises DllNotFoundException or
 * EntryPointNotFoundException at the first call, not when the class loads.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace CheckScan
{
    /// <summary>
    /// Imports of the USImage.dll
    /// </summary>
    class USImage
    {
        // compression types

        public const int USImageCompressionUnknown = -1;
        /// <summary>
        /// With Unknown at -1 above, the compression codes run from 0 to 12 with no gaps. A range
        /// check of 0..12 therefore rejects the Unknown value.
        /// </summary>
        public const int USImageCompressionRaw = 0;
        public const int USImageCompressionG3 = 1;
        public const int USImageCompressionG3_2D = 2;
        public const int USImageCompressionG4 = 3;
        public const int USImageCompressionG3_NOEOL = 4;
        public const int USImageCompressionLZW = 5;
        public const int USImageCompressionPCX = 6;
        public const int USImageCompressionJPEG = 7;
        public const int USImageCompressionBMP = 8;
        public const int USImageCompressionPACKBITS = 9;
        public const int USImageCompressionPCX1_4P = 10;
        public const int USImageCompressionG4_VCEP = 11;		// VCEP version of group 4
        public const int USImageCompressionGIF = 12;

        /// <summary>
        /// USMaxScale is exactly 32 times USScaleFactor (65536 / 2048 = 32).
        /// </summary>
        public const int USMaxScale = 65536;
        public const int USScaleFactor = 2048;
        /// <summary>
        /// This is evaluated at compile time: 2048 / 2 gives 1024, exact because 2048 is even. C#
        /// const values are copied into the code that uses them, so a change to USScaleFactor
        /// reaches callers only after they are recompiled.
        /// </summary>
        public const int USScaleFactorHalf = (USScaleFactor / 2);

        // error codes
        public const int USERROR_PARAMETER = 1;
        /// <summary>
        /// Together with USERROR_PARAMETER, the error codes run 1 to 9 with no gaps. None of them
        /// is 0, so a returned 0 has no name here.
        /// </summary>
        public const int USERROR_MEMORY = 2;
        public const int USERROR_COMPRESSION = 3;
        public const int USERROR_BITDEPTH = 4;
        public const int USERROR_DECOMPRESSION = 5;
        public const int USERROR_USEAGE = 6;
        public const int USERROR_FILEIO = 7;
        public const int USERROR_CODENOTCOMPLETED = 8;
        public const int USERROR_BUSY = 9;

        // display modes

        public const int USDisplayModeIgnore = -1;
        /// <summary>
        /// Display modes start at 1; there is no 0 member, and -1 means Ignore. They line up by
        /// name with the iMode parameter of USDisplayImageMode.
        /// </summary>
        public const int USDisplayMode1to1 = 1;
        public const int USDisplayMode2to1 = 2;
        public const int USDisplayMode3to1 = 3;
        public const int USDisplayMode4to1 = 4;
        public const int USDisplayModeFullImage = 5;
        public const int USDisplayModeFullWidth = 6;
        public const int USDisplayModeFullHeight = 7;

        /* gray modes */

        public const int USDisplayGrayModeIgnore = -1;
        /// <summary>
        /// Off and On are 0 and 1, so a bool flag maps to them as (flag ? 1 : 0). The -1 Ignore
        /// value stays separate from both.
        /// </summary>
        public const int USDisplayGrayModeOff = 0;
        public const int USDisplayGrayModeOn = 1;

        // rotation modes

        public const int USRotateIgnore = -1;
        /// <summary>
        /// Rotation codes are angles in degrees, so (angle + 90) % 360 stays within 0, 90, 180,
        /// 270. For example, 270 gives 360 % 360 = 0. The -1 Ignore value must be filtered out
        /// first, because (-1 + 90) % 360 gives 89, which is not a member.
        /// </summary>
        public const int USRotate0 = 0;
        public const int USRotateL90 = 90;		// left 90 degrees
        public const int USRotate180 = 180;
        /// <summary>
        /// Turning right 90 degrees ends in the same orientation as turning left 270, matching the
        /// left-based scale where USRotateL90 is 90.
        /// </summary>
        public const int USRotateR90 = 270;		// right 90 degrees

        // window display status

        public const int USGetWindowImageOffset = 0;
        /// <summary>
        /// All status indexes share one numbering, which has holes: 12, 19, 20, 22 and 23 have no
        /// constant. A loop over 0..31 would pass unnamed indexes. The names line up with the
        /// iIndex parameter of USGetCurrentWindowStatus.
        /// </summary>
        public const int USGetWindowImageWidth = 1;
        public const int USGetWindowImageHeight = 2;
        public const int USGetWindowWindowWidthInPixels = 3;
        public const int USGetWindowWindowHeightInPixels = 4;
        public const int USGetWindowXScale = 5;
        public const int USGetWindowYScale = 6;
        public const int USGetWindowXOffset = 7;
        public const int USGetWindowYOffset = 8;
        public const int USGetWindowXImageRes = 9;
        public const int USGetWindowYImageRes = 10;
        public const int USGetWindowImageDepth = 11;
        public const int USGetWindowCompressionMode = 13;
        public const int USGetWindowCompressionDirection = 14;
        public const int USGetWindowImageRotation = 15;
        public const int USGetWindowScaleToGray = 16;
        public const int USGetWindowXPixelsViewable = 17;
        public const int USGetWindowYPixelsViewable = 18;
        public const int USGetWindowNegativeImageDisplay = 21;
        public const int USGetWindowCurrentPageNumber = 24;
        public const int USGetWindowLastXMouse = 25;
        public const int USGetWindowLastYMouse = 26;
        /// <summary>
        /// X0, Y0, X1 and Y1 are consecutive (27 to 30), so the four can be read in a loop from
        /// USGetWindowX0 to USGetWindowY1.
        /// </summary>
        public const int USGetWindowX0 = 27;
        public const int USGetWindowY0 = 28;
        public const int USGetWindowX1 = 29;
        public const int USGetWindowY1 = 30;
        /// <summary>
        /// This is the highest index defined here. The struct below also carries an iValidLines
        /// field by the same name.
        /// </summary>
        public const int USGetWindowValidLines = 31;

        // exported functions

        [DllImport("USImage.DLL")]
        public static extern int USDeCompress( ref typUSImage stUSImageIn, ref typUSImage stUSImageOut);

        /// <summary>
        /// piRef, like every ref int or ref byte buffer argument below, passes a single address. To
        /// hand over an array, pass ref array[0]. No length travels with the address, so the array
        /// must already be big enough before the call. piInputBufOffset and piBitOffset are ref, so
        /// any change the native side makes is visible in the caller's variables afterwards.
        /// </summary>
        [DllImport("USImage.DLL")]
        public static extern int Group3Decompress( ref int piRef, int iWidth, ref byte pbInputBuffer, ref int piInputBufOffset, 
                                                    ref int piBitOffset, int iEOL);

        /// <summary>
        /// The same ref offset pair as Group3Decompress, so a caller can share one pair of position
        /// variables between these calls.
        /// </summary>
        [DllImport("USImage.DLL")]
        public static extern int FindFill( ref byte pbInputBuffer, ref int piInputBufOffset, ref int piBitOffset);

        [DllImport("USImage.DLL")]
        public static extern int USPackBits( ref byte pbOutput, int iWidth, ref byte pbInput);

        /// <summary>
        /// Both buffers arrive as first-element references. Only the iPCXImageSize argument gives a
        /// size, and it sits beside the input, not the output.
        /// </summary>
        [DllImport("USImage.DLL")]
        public static extern int USPcx( ref byte pbOutput, int iWidth, int iHeight, ref byte pbInput, int iDepth, 
                                        ref byte pbPalette, int iPCXImageSize);

        /// <summary>
        /// Unlike most buffer calls here, both buffers come with an explicit size argument:
        /// iLZWBuffSize and iDecompBuffSize.
        /// </summary>
        [DllImport("USImage.DLL")]
        public static extern int USLZWDecomp( int iImageWidth, int iImageHeight, int iBitsPerPixel, ref byte pbLZWBuff, 
                                                int iLZWBuffSize, ref byte pbDecompBuff, int iDecompBuffSize, int iPredictor);

        /// <summary>
        /// Two int arrays cross here, each as a reference to its first element: piPrevRef and
        /// piCurrRef. Both must be sized by the caller.
        /// </summary>
        [DllImport("USImage.DLL")]
        public static extern int Group4Decompress( ref int piPrevRef, ref int piCurrRef, int iWidth, ref byte pbInputBuffer, 
                                                    ref int piInputBufOffset, ref int piBitOffset);

        /// <summary>
        /// Same signature as Group4Decompress, so the two can be swapped at a call site without
        /// changing the arguments.
        /// </summary>
        [DllImport("USImage.DLL")]
        public static extern int Group4DecompressVCEP( ref int piPrevRef, ref int piCurrRef, int iWidth, ref byte pbInputBuffer, 
                                                        ref int piInputBufOffset, ref int piBitOffset);

        /// <summary>
        /// Input and output are separate structs passed by reference. Native changes to either are
        /// seen by the caller after the call.
        /// </summary>
        [DllImport("USImage.DLL")]
        public static extern int USGIFDecomp(ref typUSImage pstUSImageGIF, ref typUSImage pstUSImageRaw);

        /// <summary>
        /// iCompressionMode lines up by name with the compression codes at the top of the class.
        /// </summary>
        [DllImport("USImage.DLL")]
        public static extern int USCompress( ref typUSImage stUSImageIn, ref typUSImage stUSImageOut, int iCompressionMode);
            
        /// <summary>
        /// This returns void, as do AddEols and Group4Compress, so none of the three reports an
        /// error code. piPartWord and piPartWordCount are ref, so any value the native side leaves
        /// in them stays in the caller's variables for the next call.
        /// </summary>
        [DllImport("USImage.DLL")]
        public static extern void Group3Compress( ref int piRef, int iWidth, ref int piOutputBuffer, ref int piOutputBufOffset, 
                                                    ref int piPartWord, ref int piPartWordCount, int iEOL);
            
        [DllImport("USImage.DLL")]
        public static extern void AddEols( int iEols, ref int piOutputBuffer, ref int piOutputBufOffset, ref int piPartWord, 
                                            ref int piPartWordCount);
            
        [DllImport("USImage.DLL")]
        public static extern void Group4Compress( ref int piPrevRef, ref int piCurRef, int iWidth, ref int piOutputBuffer, 
                                                    ref int piOutputBufOffset, ref int piPartWord, ref int piPartWordCount);

        /// <summary>
        /// This and the next two calls return void and work on the caller's byte buffer through its
        /// first element. They report nothing back.
        /// </summary>
        [DllImport("USImage.DLL")]
        public static extern void USReverseBytes( ref byte pbScanLine, int iCount);

        [DllImport("USImage.DLL")]
        public static extern void USInvertBytes( ref byte pbScanLine, int iCount);

        [DllImport("USImage.DLL")]
        public static extern void USXchgBytes( ref byte pbScanLine, int iCount);

        /// <summary>
        /// USRawToRef and USRefToRaw take the same three arguments: a byte scan line, an int array
        /// and a width. Both buffers must suit the same iWidth.
        /// </summary>
        [DllImport("USImage.DLL")]
        public static extern void USRawToRef( ref byte pbScanLine, ref int piRef, int iWidth);

        [DllImport("USImage.DLL")]
        public static extern void USRefToRaw( ref byte pbScanLine, ref int piRef, int iWidth);


        [DllImport("USImage.DLL")]
        public static extern int USImageStructSize( int iSpare);

        /// <summary>
        /// Colour components here are uint, while USCreateEmptyImage further down takes them as
        /// int.
        /// </summary>
        [DllImport("USImage.DLL")]
        public static extern int USStartUSImage( ref typUSImage pstUSImage, int iWidth, int iHeight, int iDepth, int iDPI, 
                                                    uint RedBackGround, uint GreenBackGround, uint BlueBackGround);

        [DllImport("USImage.DLL")]
        public static extern int USImageSetRect( ref typUSImage pstUSImage, int Left, int Top, int Right, int Bottom, 
                                                    int Mode, uint Red, uint Green, uint Blue);

        [DllImport("USImage.DLL")]
        public static extern int USColorEditMergeBuffer( ref typUSImage pstUSImage, ref byte pInputBuffer, int iPageLeft, 
                                                            int iPageTop, int iWidth, int iHeight, int iDepth);

        [DllImport("USImage.DLL")]
        public static extern int USCopyImageRaw( ref typUSImage pstUSImageIn, ref typUSImage pstUSImageOut);

        [DllImport("USImage.DLL")]
        public static extern int USImageClip( ref typUSImage pstUSImage, int Left, int Top, int Right, int Bottom);

        /// <summary>
        /// String arguments marshal with the default ANSI character set. Each call copies the .NET
        /// string into a temporary null-terminated buffer, so characters outside the current code
        /// page may not survive. The two ref int parameters come back holding whatever the native
        /// side writes into them.
        /// </summary>
        [DllImport("USImage.DLL")]
        public static extern int USGetMaxTextWidthHeight(int iTextHeight, String szText,
                                                            int iBold, int iItalic, String szFont, int iTrueTypeCharacterSet, 
                                                            ref int iMaxTextWidth, ref int iMaxTextHeight);

        [DllImport("USImage.DLL")]
        public static extern int USConvertTrueTypeText(ref typUSImage pstUSImage, int iTextHeight, String szText,
                                                        int iBold, int iItalic, String szFont, int iCharacterSet, int iDitherMode);

        /// <summary>
        /// iRotate and iGrayDisplay line up by name with the rotation and gray-mode codes above.
        /// </summary>
        [DllImport("USImage.DLL")]
        public static extern int USRotateScale( ref typUSImage stUSImageInput, ref typUSImage stUSImageOutput, 
                                                int iOutputWidth, int iOutputHeight, int iXOffset, int iYOffset, int iXScale, 
                                                int iYScale, int iRotate, int iGrayDisplay);


        [DllImport("USImage.DLL")]
        public static extern void USLogFile(String String);

        [DllImport("USImage.DLL")]
        public static extern int USCreateTIFFHeader( ref typUSImage pstUSImage, int iCreate, int iTag278);

        [DllImport("USImage.DLL")]
        public static extern int USDeleteTIFFHeader( ref typUSImage pstUSImage);

        /// <summary>
        /// Pass ref to the first element of an Int16 array. Only that address crosses, so the array
        /// should hold at least iMaxTags elements. piTagCount is ref and is read back after the
        /// call.
        /// </summary>
        [DllImport("USImage.DLL")]
        public static extern int USGetTIFFTagList( ref typUSImage pstUSImage, ref int piTagCount, ref Int16 psBuffer, 
                                                    int iMaxTags);
                                                
        /// <summary>
        /// A StringBuilder marshals as a writable buffer of its Capacity. Text is copied back up to
        /// the first null, so give it a Capacity of at least iBufferSize. The three ref uint
        /// parameters come back with whatever the native side writes.
        /// </summary>
        [DllImport("USImage.DLL")]
        public static extern int USGetTIFFTag( ref typUSImage pstUSImage, uint uiTIFFTagSeek, ref uint uiTIFFTagFieldType, 
                                                ref uint ulTIFFTagLength, ref uint uiTIFFFieldOffset, StringBuilder pcBuffer, 
                                                int iBufferSize);

        [DllImport("USImage.DLL")]
        public static extern int USAddTIFFTag( ref typUSImage pstUSImage, int iTag, int iFieldType, int iLength, 
                                                int iFieldOffset, String pData);

        [DllImport("USImage.DLL")]
        public static extern int USDeleteTIFFTag(ref typUSImage pstUSImage, int iTag, int iFieldType, int iLength, 
                                                    int iFieldOffset, String pData);

        [DllImport("USImage.DLL")]
        public static extern int USSetTIFFStart( ref typUSImage pstUSImage, int iCreate, int iTag278);

        [DllImport("USImage.DLL")]
        public static extern int USGetTIFFHeaderSize( ref typUSImage pstUSImage);


        /// <summary>
        /// pHeader is a first-element reference, paired with iHeaderSize for its length.
        /// </summary>
        [DllImport("USImage.DLL")]
        public static extern int USSetTIFFEnd( ref typUSImage pstUSImage, ref byte pHeader, int iHeaderSize);



        [DllImport("USImage.DLL")]
        public static extern int USCreateEmptyImage( int iDepth, int iWidth, int iHeight, int iRed, int iGreen, int iBlue, ref typUSImage pstUSImage);

        [DllImport("USImage.DLL")]
        public static extern int USMergeImage( ref typUSImage pstUSImageIn, ref typUSImage pstUSImageOut, int iXOffset, int iYOffset, int iMode);

        [DllImport("USImage.DLL")]
        public static extern int USVersion(int iSpare);

        [DllImport("USImage.DLL")]
        public static extern int USSetEnableAltG4(int iMode);

        /* window api's */

        [DllImport("USImage.DLL")]
        public static extern int USSetImageWindow(int hSetWnd);

        /// <summary>
        /// The handle returns as IntPtr, so it keeps its full width in both 32-bit and 64-bit
        /// processes.
        /// </summary>
        [DllImport("USImage.DLL")]
        public static extern IntPtr USGetImageWindowHandle();

        /// <summary>
        /// pHandle is ref, so the value the native side writes is in the caller's int after the
        /// call.
        /// </summary>
        [DllImport("USImage.DLL")]
        public static extern int USStartImageWindow(IntPtr hWnd, int Left, int Top, int Right, int Bottom, ref int pHandle);

        [DllImport("USImage.DLL")]
        public static extern int USSizeImageWindow(int Spare);

        [DllImport("USImage.DLL")]
        public static extern int USCloseImageWindow(int Spare);

        /// <summary>
        /// Each parameter lines up by name with one constant group above: display mode, gray mode
        /// and rotation. Each group has a -1 Ignore member.
        /// </summary>
        [DllImport("USImage.DLL")]
        public static extern int USDisplayImageMode(int iMode, int iGrayMode, int iRotate);
        [DllImport("USImage.DLL")]
        public static extern int USDisplayImageScale(int iValue);

        [DllImport("USImage.DLL")]
        public static extern int USPaintImage(int Spare);

        [DllImport("USImage.DLL")]
        public static extern int USSetImageMultPage(String szFileName, int iPage);

        [DllImport("USImage.DLL")]
        public static extern int USSetMouseMode(int iMode, int iMouseKey);

        /// <summary>
        /// Pass one of the USGetWindow indexes above. The result is a plain int.
        /// </summary>
        [DllImport("USImage.DLL")]
        public static extern int USGetCurrentWindowStatus(int iIndex);

        [DllImport("USImage.DLL")]
        public static extern int USDisplayImageArea(int iLeft, int iTop, int iRight, int iBottom);

        [DllImport("USImage.DLL")]
        public static extern int USReduceImage(int iPercent);

        [DllImport("USImage.DLL")]
        public static extern int USCropImage(int iLeft, int iTop, int iRight, int iBottom);

        [DllImport("USImage.DLL")]
        public static extern int USSaveImage(String szImageFileName, int iCompressionMode, int iCompressionQuality);

        [DllImport("USImage.DLL")]
        public static extern int USDisplayImage(IntPtr hWnd, int hDC, int iWindow);

        [DllImport("USImage.DLL")]
        public static extern int USSetBoundScroll(IntPtr hWnd, int iWindow, int iFlag);

        /* printing functions */

        [DllImport("USImage.DLL")]
        public static extern int USStartPrintImage(IntPtr hWnd, String PrinterName, int hDCPassed, int iQueryPrintDevice);

        /// <summary>
        /// stUSImage is passed by reference like the other image calls, so the caller's struct is
        /// pinned for the duration of the call.
        /// </summary>
        [DllImport("USImage.DLL")]
        public static extern int USPrintImage(IntPtr hWnd,
            ref typUSImage stUSImage, int iRotateAble, int iScale, int iSameScale);

        [DllImport("USImage.DLL")]
        public static extern int USPrintImageWindow(IntPtr hWnd, int iRotateAble, int iScale, int iSameScale);

        [DllImport("USImage.DLL")]
        public static extern int USPrintImageEnd(IntPtr hWnd);

        [DllImport("USImage.DLL")]
        public static extern int USPrintImageSetBatchName(String BatchName);

        /* Dib functions */

        [DllImport("USImage.DLL")]
        public static extern int USGetDIBInfo(IntPtr hDIB, IntPtr iWidth, IntPtr iHeight, IntPtr iDepth);

        /// <summary>
        /// The returned IntPtr is a raw native value. The garbage collector never tracks or
        /// releases what it refers to.
        /// </summary>
        [DllImport("USImage.DLL")]
        public static extern IntPtr USCopyDIB(IntPtr hDIB);

        [DllImport("USImage.DLL")]
        public static extern int DIBtoUSImage(IntPtr pDIB, ref typUSImage pstUSImage);

        /// <summary>
        /// piSize is an IntPtr, so the caller supplies an address, for example from
        /// Marshal.AllocHGlobal, rather than a ref variable.
        /// </summary>
        [DllImport("USImage.DLL")]
        public static extern int USCompressDIB(IntPtr hDIB, String OutputFile, int iCompressionMode, IntPtr piSize, int iDibQuality, int iDIBResolution);

        [DllImport("USImage.DLL")]
        public static extern IntPtr USImagetohDIB(ref typUSImage pstUSImage);

        [DllImport("USImage.DLL")]
        public static extern int USBMP_DECOMP_INFO( ref typUSImage pstInUSImage, ref typUSImage pstOutUSImage);

        [DllImport("USImage.DLL")]
        public static extern int USBMP_DECOMP( ref typUSImage pstInUSImage, ref typUSImage pstOutUSImage);

        [DllImport("USImage.DLL")]
        public static extern int USBMP_COMP( ref typUSImage pstInUSImage, ref typUSImage pstOutUSImage);

        /// <summary>
        /// The int returned here is the kind of value that USHeaderClose, USHeaderRead,
        /// USHeaderWrite and USHeaderSeek take as fd. The struct also has an fd field.
        /// </summary>
        [DllImport("USImage.DLL")]
        public static extern int USHeaderOpen( String ImageFileName);

        [DllImport("USImage.DLL")]
        public static extern int USHeaderOpenRWNoCreate(String ImageFileName);

        [DllImport("USImage.DLL")]
        public static extern int USHeaderOpenRW(String ImageFileName);

        [DllImport("USImage.DLL")]
        public static extern int USHeaderClose(int fd);

        /// <summary>
        /// Buffer is a raw address with no length attached. The caller must provide memory,
        /// unmanaged or pinned, large enough for Count.
        /// </summary>
        [DllImport("USImage.DLL")]
        public static extern uint USHeaderRead(int fd, IntPtr Buffer, uint Count);

        [DllImport("USImage.DLL")]
        public static extern uint USHeaderWrite(int fd, IntPtr Buffer, uint Count);

        [DllImport("USImage.DLL")]
        public static extern ulong USHeaderSeek(int fd, ulong Offset, int Mode);

        /// <summary>
        /// pbTiffBuffer is a String, so every call marshals a fresh ANSI copy that ends at a null
        /// terminator. Native reads see that copy, not the managed string.
        /// </summary>
        [DllImport("USImage.DLL")]
        public static extern uint GetTiffInt(String pbTiffBuffer, int offset, int format);

        [DllImport("USImage.DLL")]
        public static extern ulong GetTiffLong(String pbTiffBuffer, int offset, int format);

        [DllImport("USImage.DLL")]
        public static extern ulong GetTiffField(String pbTiffBuffer, int offset, int format, int FieldType);

        [DllImport("USImage.DLL")]
        public static extern ulong GetRational( ref byte pbTiffBuffer, long FieldOffset, long iLongOffset, int format, int fd);

        /// <summary>
        /// This and GetShortIndirect take raw IntPtr buffers, unlike GetRational, which takes a ref
        /// byte first element.
        /// </summary>
        [DllImport("USImage.DLL")]
        public static extern ulong GetLongIndirect(IntPtr pbTiffBuffer, long FieldOffset, long iLongOffset, int format, IntPtr pImageInMemory);

        [DllImport("USImage.DLL")]
        public static extern ushort GetShortIndirect(IntPtr pbTiffBuffer, long FieldOffset, long iLongOffset, int format, IntPtr pImageInMemory);

        [DllImport("USImage.DLL")]
        public static extern int ReadPCXHeader(ref typUSImage USImageStruct);

        [DllImport("USImage.DLL")]
        public static extern int ReadDCXHeader( ref typUSImage USImageStruct, int iPage);

        [DllImport("USImage.DLL")]
        public static extern int ReadTiffHeader(ref typUSImage USImageStruct, int iPage);

        [DllImport("USImage.DLL")]
        public static extern IntPtr PtParam(IntPtr StartParam);

        [DllImport("USImage.DLL")]
        public static extern int GetCals( ref typUSImage USImageStruct);

        [DllImport("USImage.DLL")]
        public static extern int USClearImageStructure( ref typUSImage USImageStruct);

        /// <summary>
        /// Clear and Close both take the struct by reference, so any field changes they make are
        /// visible in the caller's copy afterwards.
        /// </summary>
        [DllImport("USImage.DLL")]
        public static extern int USCloseImageStructure( ref typUSImage USImageStruct);

        [DllImport("USImage.DLL")]
        public static extern int USOpenImageHeader( String szImageFileName, int iPage, ref typUSImage USImageStruct);

        /// <summary>
        /// After the struct, the parameters follow the typUSImage field order from iWidth through
        /// iPhotometric, then iCompressionMode. Values can be copied field for field.
        /// </summary>
        [DllImport("USImage.DLL")]
        public static extern int USOpenImageHeaderExternal( ref typUSImage USImageStruct, int iWidth, int iHeight, int iDepth, int iXResolution, 
                                                            int iYResolution, int iRotate, int iCompressionDirection, int iImageOffset, 
                                                            int iImageSize, int iPhotometric, int iCompressionMode);

        [DllImport("USImage.DLL")]
        public static extern int USCountTiffPages( String szImageFileName);

        [DllImport("USImage.DLL")]
        public static extern long GetSingleiPageTiffSize( int fd);

        /// <summary>
        /// pbTiffBuf is a first-element reference with no length argument, so it must be sized by
        /// the caller.
        /// </summary>
        [DllImport("USImage.DLL")]
        public static extern int USCreateSimple256ByteTiffHeader( ref byte pbTiffBuf, int iCompressionMode, int iWidth, int iHeight, int iDepth, 
                                                                    int iCompressedImageLength, int iXres, int iYres, int iOptions);

        [DllImport("USImage.DLL")]
        public static extern int USReadImageFile( string szFileName, int iPage, ref typUSImage USImageStruct);

        [DllImport("USImage.DLL")]
        public static extern int USRAW_RAWDIV4( ref typUSImage pstInUSImage, ref typUSImage pstOutUSImage);

        /// <summary>
        /// iDisplayFormat, iDisplayWidth and iDisplayHeight come first, and iRotate lines up by
        /// name with the rotation codes.
        /// </summary>
        [DllImport("USImage.DLL")]
        public static extern int USImageCSharp( int iDisplayFormat, int iDisplayWidth, int iDisplayHeight, int iScale, 
                                                int iRotate, ref typUSImage pstInUSImage, ref typUSImage pstOutUSImage);


        // Make sure to use StructLayout so the layout is correct for interop
        [StructLayout(LayoutKind.Sequential)]
        public struct typUSImage
        {
            /// <summary>
            /// Sequential layout places fields in declaration order. Inserting, removing or
            /// reordering a field shifts every later offset the DLL reads.
            /// </summary>
            public int fd;				// file descriptor of image in tiff format
            public int iWidth;			// image width
            public int iHeight;			// image height
            public int iDepth;			// Bits Per Pixel
            public int iXResolution;		// dpi in the horizontal direction
            public int iYResolution;		// dpi in the vertical direction
            public int iRotate;
            public int iCompressionDirection;
            public int iImageOffset;		// offset to the Start of the compressed image, in BYTES
            public int iImageSize;		// size of image, either compressed or uncompressed.
            public int iPhotometric;
            public int iStripCount;		// number of strips in the image
            /// <summary>
            /// IntPtr is 4 bytes in a 32-bit process and 8 in a 64-bit one. From this field on,
            /// offsets and the total struct size depend on process bitness, which must match the
            /// loaded DLL.
            /// </summary>
            public IntPtr piStripStart;	// pointer to a list of start byte indexes for each Strip
            public int iStripRows;		// number of rows per strip
            public IntPtr piStripSize;	// pointer to a list of byte lengths of each Strip
            public int iPredictor;
            public int iQuantOffset;
            public int iQuantSize;
            /// <summary>
            /// This lines up by name with the compression codes at the top of the class.
            /// </summary>
            public int iCompressionMode;	// Compression Mode 
            public int iValidLines;		// number of valid lines in this strip or image (different from iHeight)
            public int iJPEGQuality;		// Used by writer to set quality of the compression
            public IntPtr pbPalette;		// pointer to palette
            /// <summary>
            /// Copying a typUSImage by assignment copies these addresses, not the memory behind
            /// them. Two copies then point at the same native buffers.
            /// </summary>
            public IntPtr pImage;
            public IntPtr pHeaderData;	// pointer to image header
        }

        /// <summary>
        /// Viewer Only structures
        /// </summary>
        // Make sure to use StructLayout so the layout is correct for interop
        [StructLayout(LayoutKind.Sequential)]
        public struct typUSImageDisplay
        {
            char[] szFileName;
            int iPage;
            int iXOffset;
            int iYOffset;
            int iXScale;
            int iYScale;
            int iNegativeDisplay;
            /// <summary>
            /// The struct is embedded by value, so all of its fields follow iNegativeDisplay inline
            /// instead of being reached through a pointer.
            /// </summary>
            typUSImage stUSImageStruct;
        }


    }
}
