using System;
using System.IO;
using System.Runtime.InteropServices;
namespace Sig.DeviceAPI.Wrapper {
  public static class Imports {
    /// <summary>
    /// This must stay a compile-time constant, because attribute arguments accept only constants,
    /// and every DllImport below reads it. Renaming the file therefore means changing this one
    /// value. The runtime searches for the library by this name the first time any import is
    /// called, not when the class is loaded. A missing or mismatched library shows up as
    /// DllNotFoundException, or BadImageFormatException for a wrong bitness, at that first call.
    /// Keeping the ".dll" suffix means the runtime probes for this exact file name.
    /// </summary>
    public const string path = "SigSignAPI.WrapperNE.dll";
    /// <summary>
    /// This takes no arguments and returns nothing, so its effect is not visible to the caller.
    /// Calling it early makes the runtime load the library at a chosen point. Load failures then
    /// surface there, instead of inside the first device call.
    /// </summary>
    [DllImport(path)] 
    public static extern void preload_runtime ();
    /// <summary>
    /// The pointer is passed through unchanged, and the marshaller does not copy it or take
    /// ownership of it. Whatever it refers to must stay valid for as long as the native side may
    /// use it. Passing IntPtr.Zero sends a null pointer to the native code.
    /// </summary>
    [DllImport(path)] 
    public static extern void reuse_runtime (IntPtr ptr);

// int Subtract(int a, int b);
    [DllImport(path)]
    public static extern int Subtract(int a, int b);

// String GetHello()
    [DllImport(path)]
    public static extern IntPtr GetHello();

// String Echo(string text)
    [DllImport(path)]
    public static extern IntPtr Echo([MarshalAs(UnmanagedType.LPUTF8Str)] String text);

// int StopSignatureCapture()
    [DllImport(path)]
    public static extern int StopSignatureCapture();

// ArrayList * EnumerateDevices()
    [DllImport(path)]
    public static extern IntPtr EnumerateDevices();

// ArrayList * EnumerateDevicesFilter(int filter)
    [DllImport(path)]
    public static extern IntPtr EnumerateDevicesFilter(int filter);

// ArrayList * DeviceSearch(int filter)
    [DllImport(path)]
    public static extern IntPtr DeviceSearch(int filter);

// int SetLanguage(int language)
    [DllImport(path)]
    public static extern int SetLanguage(int language);

// int SetLanguageFromString(String language)
    [DllImport(path)]
    public static extern int SetLanguageFromString([MarshalAs(UnmanagedType.LPUTF8Str)] String language);

// int SetDevice(const char* deviceIdentifier)
    [DllImport(path)]
    public static extern int SetDevice([MarshalAs(UnmanagedType.LPUTF8Str)] String deviceIdentifier);

// int StartSignatureMode(int mode)
    [DllImport(path)]
    public static extern int StartSignatureMode(int mode);

// Image * GetSignatureImageAsHBitmap(int width, int height)
    [DllImport(path)]
    public static extern IntPtr GetSignatureImageAsHBitmap(int width, int height);

// Image * GetSignatureImageAsPng(int width, int height)
    [DllImport(path)]
    public static extern IntPtr GetSignatureImageAsPng(int width, int height);

// int SetPreliminaryDocumentHash32(Image * octets)
    [DllImport(path)]
    public static extern int SetPreliminaryDocumentHash32(IntPtr octets);
    
// Image * GetEncryptedAesKey()
    [DllImport(path)]
    public static extern IntPtr GetEncryptedAesKey();

// Image * GetSignatureCertificate(int swSign)
    [DllImport(path)]
    public static extern IntPtr GetSignatureCertificate(int swSign);

// Image * GetSignatureNotaryInfo()
    [DllImport(path)]
    public static extern IntPtr GetSignatureNotaryInfo();

// Image * GetSignaturePublicNotaryKey()
    [DllImport(path)]
    public static extern IntPtr GetSignaturePublicNotaryKey();

// long GetSignatureRtcTime()
    [DllImport(path)]
    public static extern long GetSignatureRtcTime();

// int SetFinalDocumentHash32(Image * octets, int swSign)
    [DllImport(path)]
    public static extern int SetFinalDocumentHash32(IntPtr octets, int swSign);

// Image * SetFinalDocumentHash32Blocking(Image * octets, int swSign)
    [DllImport(path)]
    public static extern IntPtr SetFinalDocumentHash32Blocking(IntPtr octets, int swSign);

// Image * GetSignedDocumentHash()
    [DllImport(path)]
    public static extern IntPtr GetSignedDocumentHash();

// Image * GetBioData(int format)
    [DllImport(path)]
    public static extern IntPtr GetBioData(int format);

// int SetDriverXmlCertificateFromPath(String path)
    [DllImport(path)]
    public static extern int SetDriverXmlCertificateFromPath([MarshalAs(UnmanagedType.LPUTF8Str)] String path);

// Image * GetDriverXmlCertificate()
    [DllImport(path)]
    public static extern IntPtr GetDriverXmlCertificate();

// int SetCustomerLogoMode()
    [DllImport(path)]
    public static extern int SetCustomerLogoMode();

// int SetSignImageChangedMillisecondsThrottle(int interval)
    [DllImport(path)]
    public static extern int SetSignImageChangedMillisecondsThrottle(int interval);

// int GetSignImageChangedMillisecondsThrottle()
    [DllImport(path)]
    public static extern int GetSignImageChangedMillisecondsThrottle();

// int CalibrateSensor()
    [DllImport(path)]
    public static extern int CalibrateSensor();

// int CheckConnectedDevice(String device)
    [DllImport(path)]
    public static extern int CheckConnectedDevice([MarshalAs(UnmanagedType.LPUTF8Str)] String device);

// int ClearLcd()
    [DllImport(path)]
    public static extern int ClearLcd();

// int CleanUp();
    [DllImport(path)]
    public static extern int CleanUp();

// int SetSignatureRectangleStandard()
    [DllImport(path)]
    public static extern int SetSignatureRectangleStandard();

// int SetSignatureRectangle(int left, int top, int width, int height)
    [DllImport(path)]
    public static extern int SetSignatureRectangle(int left, int top, int width, int height);

// int SetSignatureRectangleWindow(int left, int top, int width, int height, uint windowHandle)
    [DllImport(path)]
    public static extern int SetSignatureRectangleWindow(int left, int top, int width, int height, IntPtr windowHandle);
    
// int SetSignatureRectangleAndScrolling(int left, int top, int width, int height, int scrollColumn, int scrollRow, int scrollOption, int scrollCorrect);
    [DllImport(path)]
    public static extern int SetSignatureRectangleAndScrolling(int left, int top, int width, int height, int scrollColumn, int scrollRow, int scrollOption, int scrollCorrect);
    
// int ConvertImageToSoi(const char* pathToImage, const char* pathToSoi)
    [DllImport(path)]
    public static extern int ConvertImageToSoi([MarshalAs(UnmanagedType.LPUTF8Str)] String pathToImage, [MarshalAs(UnmanagedType.LPUTF8Str)] String pathToSoi);

// int ConvertSoiToImage(const char* pathToSoi, const char* pathToImage)
    [DllImport(path)]
    public static extern int ConvertSoiToImage([MarshalAs(UnmanagedType.LPUTF8Str)] String pathToSoi, [MarshalAs(UnmanagedType.LPUTF8Str)] String pathToImage);

// ArrayList * GetFileInfos()
    [DllImport(path)]
    public static extern IntPtr GetFileInfos();

// std::string * GetFileInfoName(FileInfo * fileInfo)
    [DllImport(path)]
    public static extern IntPtr GetFileInfoName(IntPtr fileInfo);

// int GetFileInfoSize(FileInfo * fileInfo)
    [DllImport(path)]
    public static extern int GetFileInfoSize(IntPtr fileInfo);

// int DeleteFile(FileInfo * fileInfo)
    [DllImport(path)]
    public static extern int DeleteFile(IntPtr fileInfo);

// int DeleteFileWithName(const char* fileName)
    [DllImport(path)]
    public static extern int DeleteFileWithName([MarshalAs(UnmanagedType.LPUTF8Str)] String fileName);

// int CopyFileToDevice(const char* path, const char* deviceFileName)
    [DllImport(path)]
    public static extern int CopyFileToDevice([MarshalAs(UnmanagedType.LPUTF8Str)] String path, [MarshalAs(UnmanagedType.LPUTF8Str)] String deviceFileName);

// int CopyFileFromDevice(const char* deviceFileName, const char* path)
    [DllImport(path)]
    public static extern int CopyFileFromDevice([MarshalAs(UnmanagedType.LPUTF8Str)] String deviceFileName, [MarshalAs(UnmanagedType.LPUTF8Str)] String path);

// int RenameFileOnDevice(const char* oldFileName, const char* newFileName)
    [DllImport(path)]
    public static extern int RenameFileOnDevice([MarshalAs(UnmanagedType.LPUTF8Str)] String oldFileName, [MarshalAs(UnmanagedType.LPUTF8Str)] String newFileName);

// int SDialogSetMode()
    [DllImport(path)]
    public static extern int SDialogSetMode();

// int SDialogSetImage(HBITMAP image, int column, int row, int buffer)
    [DllImport(path)]
    public static extern int SDialogSetImage(IntPtr image, int column, int row, int buffer);

// int SDialogSetImageFromPath(const char* path, int column, int row, int buffer, int loadOption)
    [DllImport(path)]
    public static extern int SDialogSetImageFromPath(IntPtr path, int column, int row, int buffer, int loadOption);

// int SDialogUpdateDisplay(int copyBufferOption)
    [DllImport(path)]
    public static extern int SDialogUpdateDisplay(int copyBufferOption);

// int SDialogClearDisplay(int buffer)
    [DllImport(path)]
    public static extern int SDialogClearDisplay(int buffer);

// int SDialogSetFontFromPath(const char* path, int loadOption)
    [DllImport(path)]
    public static extern int SDialogSetFontFromPath([MarshalAs(UnmanagedType.LPUTF8Str)] String path, int loadOption);

// int SDialogSetText(const char* text, int column, int row, int textColor, int backgroundColor)
    [DllImport(path)]
    public static extern int SDialogSetText([MarshalAs(UnmanagedType.LPUTF8Str)] String text, int column, int row, int textColor, int backgroundColor);

// Image * DecryptAesKeyWithPemPath(Image * encryptedAesKey, Image * preliminaryDocumentHash, const char* pemPath)
    [DllImport(path)]
    public static extern IntPtr DecryptAesKeyWithPemPath(IntPtr encryptedAesKey, IntPtr preliminaryDocumentHash, [MarshalAs(UnmanagedType.LPUTF8Str)] String pemPath);
    
// Image* DecryptBioText32(const char* pemPath, Image * aesKey);
    [DllImport(path)]
    public static extern IntPtr DecryptBioText32([MarshalAs(UnmanagedType.LPUTF8Str)] String pemPath, IntPtr aesKey);

// ArrayList * GetButtonConfigs()
    [DllImport(path)]
    public static extern IntPtr GetButtonConfigs();

// ArrayList * GetButtonConfigsInMode(int mode)
    [DllImport(path)]
    public static extern IntPtr GetButtonConfigsInMode(int mode);

// int GetButtonConfigKind(ButtonConfig * buttonConfig)
    [DllImport(path)]
    public static extern int GetButtonConfigKind(IntPtr buttonConfig);

// int GetButtonConfigColor(ButtonConfig * buttonConfig)
    [DllImport(path)]
    public static extern int GetButtonConfigColor(IntPtr buttonConfig);

// int SetButtonConfigColor(ButtonConfig * buttonConfig, int color)
    [DllImport(path)]
    public static extern int SetButtonConfigColor(IntPtr buttonConfig, int color);

// int GetButtonConfigEnabled(ButtonConfig * buttonConfig)
    [DllImport(path)]
    public static extern int GetButtonConfigEnabled(IntPtr buttonConfig);

// int SetButtonConfigEnabled(ButtonConfig * buttonConfig, int enabled)
    [DllImport(path)]
    public static extern int SetButtonConfigEnabled(IntPtr buttonConfig, int enabled);

// int GetButtonConfigVisible(ButtonConfig * buttonConfig)
    [DllImport(path)]
    public static extern int GetButtonConfigVisible(IntPtr buttonConfig);

// int SetButtonConfigVisible(ButtonConfig * buttonConfig, int visible)
    [DllImport(path)]
    public static extern int SetButtonConfigVisible(IntPtr buttonConfig, int visible);

// int SetButtonConfigs(ArrayList * buttonConfigs, int persist)
    [DllImport(path)]
    public static extern int SetButtonConfigs(IntPtr buttonConfigs, int persist);

// int SetDriverXmlCertificate(const char* path)
    [DllImport(path)]
    public static extern int SetDriverXmlCertificate([MarshalAs(UnmanagedType.LPUTF8Str)] String path);

// int SetDriverLicenseString(const char* license)
    [DllImport(path)]
    public static extern int SetDriverLicenseString([MarshalAs(UnmanagedType.LPUTF8Str)] String license);

// int SetPromoScreenFromPath(const char* path, int number, int orientation, int screenTime)
    [DllImport(path)]
    public static extern int SetPromoScreenFromPath([MarshalAs(UnmanagedType.LPUTF8Str)] String path, int number, int orientation, int screenTime);

// int DeletePromoScreen(int number, int orientation)
    [DllImport(path)]
    public static extern int DeletePromoScreen(int number, int orientation);

// int ResetDevice()
    [DllImport(path)]
    public static extern int ResetDevice();

// int SetContinuousScrollMode(int numberOfPages, int numberOfTiles, int startTileNumber, int startTileOffset, const char* path, int width, int height)
    [DllImport(path)]
    public static extern int SetContinuousScrollMode(int numberOfPages, int numberOfTiles, int startTileNumber, int startTileOffset, [MarshalAs(UnmanagedType.LPUTF8Str)] String path, int width, int height);

// int SetContinuousScrollTileNumber(int tileNumber, int numberOfTiles, int offset)
    [DllImport(path)]
    public static extern int SetContinuousScrollTileNumber(int tileNumber, int numberOfTiles, int offset);

// int SetContinuousScrollTile(Image * image, int tileNumber, int pageNumber, int numberOfTiles)
    [DllImport(path)]
    public static extern int SetContinuousScrollTile(IntPtr image, int tileNumber, int pageNumber, int numberOfTiles);

// int SetContinuousScrollTileFromPath(const char* path, int tileNumber, int pageNumber, int numberOfTiles)
    [DllImport(path)]
    public static extern int SetContinuousScrollTileFromPath(IntPtr path, int tileNumber, int pageNumber, int numberOfTiles);

// int SetDocumentViewing(Image * tile, int pageNumber, int numberOfPages)
    [DllImport(path)]
    public static extern int SetDocumentViewing(IntPtr tile, int pageNumber, int numberOfPages);

// int SetDocumentViewingFromPath(const char* path, int pageNumber, int numberOfPages)
    [DllImport(path)]
    public static extern int SetDocumentViewingFromPath(IntPtr path, int pageNumber, int numberOfPages);

// int SetSignBackground(Image * image)
    [DllImport(path)]
    public static extern int SetSignBackground(IntPtr image);

// int SetSignBackgroundAndPageNumber(Image * image, int page, int numberOfPages)
    [DllImport(path)]
    public static extern int SetSignBackgroundAndPageNumber(IntPtr image, int page, int numberOfPages);

// int SetSignBackgroundFromPath(const char* path)
    [DllImport(path)]
    public static extern int SetSignBackgroundFromPath(IntPtr path);

// int SetSignText(const char* text, int fontSize)
    [DllImport(path)]
    public static extern int SetSignText([MarshalAs(UnmanagedType.LPUTF8Str)] String text, int fontSize);

// int SetAdminKeyToUnlockDevice(const char* text)
    [DllImport(path)]
    public static extern int SetAdminKeyToUnlockDevice([MarshalAs(UnmanagedType.LPUTF8Str)] String text);

// int SetSignFinishedIsEnabled(int enabled)
    [DllImport(path)]
    public static extern int SetSignFinishedIsEnabled(int enabled);

// int GetSignFinishedIsEnabled()
    [DllImport(path)]
    public static extern int GetSignFinishedIsEnabled();

// int SetSignFinishedMillisecondsTimeout(int enabled)
    [DllImport(path)]
    public static extern int SetSignFinishedMillisecondsTimeout(int enabled);

// int GetSignFinishedMillisecondsTimeout()
    [DllImport(path)]
    public static extern int GetSignFinishedMillisecondsTimeout();

// int SetSignTimeoutMilliseconds(int enabled)
    [DllImport(path)]
    public static extern int SetSignTimeoutMilliseconds(int enabled);

// int GetSignTimeoutMilliseconds()
    [DllImport(path)]
    public static extern int GetSignTimeoutMilliseconds();

// int SetKeyForRealTimeDecryptionFromPemPath(const char* pemPath)
    [DllImport(path)]
    public static extern int SetKeyForRealTimeDecryptionFromPemPath([MarshalAs(UnmanagedType.LPUTF8Str)] String pemPath);

// int SetSignCertFromStore(const char* commonName)
    [DllImport(path)]
    public static extern int SetSignCertFromStore([MarshalAs(UnmanagedType.LPUTF8Str)] String commonName);

// int SetSignCertFromPkcs12Path(const char* p12Path, const char* password)
    [DllImport(path)]
    public static extern int SetSignCertFromPkcs12Path([MarshalAs(UnmanagedType.LPUTF8Str)] String p12Path, [MarshalAs(UnmanagedType.LPUTF8Str)] String password);

// int SetSignKeyFromPemPath(const char* pemPath)
    [DllImport(path)]
    public static extern int SetSignKeyFromPemPath([MarshalAs(UnmanagedType.LPUTF8Str)] String pemPath);

// int SetSignCertToDefault()
    [DllImport(path)]
    public static extern int SetSignCertToDefault();

// int SetSignatureImageAlignment(int alignment)
    [DllImport(path)]
    public static extern int SetSignatureImageAlignment(int alignment);

// int GetSignatureImageAlignment()
    [DllImport(path)]
    public static extern int GetSignatureImageAlignment();

// int SetSignatureImageResizeOption(int resizeOption)
    [DllImport(path)]
    public static extern int SetSignatureImageResizeOption(int resizeOption);

// int GetSignatureImageResizeOption()
    [DllImport(path)]
    public static extern int GetSignatureImageResizeOption();

// int SetSignatureImageLineWidth(double lineWidth)
    [DllImport(path)]
    public static extern int SetSignatureImageLineWidth(double lineWidth);

// double GetSignatureImageLineWidth()
    [DllImport(path)]
    public static extern double GetSignatureImageLineWidth();

// int SetSignatureImageLineColor(unsigned int lineColor)
    [DllImport(path)]
    public static extern int SetSignatureImageLineColor(uint lineColor);

// unsigned int GetSignatureImageLineColor()
    [DllImport(path)]
    public static extern uint GetSignatureImageLineColor();

// int SetSignatureImageBackgroundColor(unsigned int backgroundColor)
    [DllImport(path)]
    public static extern int SetSignatureImageBackgroundColor(uint backgroundColor);

// unsigned int GetSignatureImageBackgroundColor()
    [DllImport(path)]
    public static extern uint GetSignatureImageBackgroundColor();

// int GetDeviceDisplayWidth()
    [DllImport(path)]
    public static extern int GetDeviceDisplayWidth();

// int GetDeviceDisplayHeight()
    [DllImport(path)]
    public static extern int GetDeviceDisplayHeight();

// double GetDeviceDisplayWidthInMillimeters()
    [DllImport(path)]
    public static extern double GetDeviceDisplayWidthInMillimeters();

// double GetDeviceDisplayHeightInMillimeters()
    [DllImport(path)]
    public static extern double GetDeviceDisplayHeightInMillimeters();

// int GetDeviceDisplayWidthSansButtonBar()
    [DllImport(path)]
    public static extern int GetDeviceDisplayWidthSansButtonBar();

// int GetDeviceDisplayHeightSansButtonBar()
    [DllImport(path)]
    public static extern int GetDeviceDisplayHeightSansButtonBar();

// int GetDeviceFreeRamSize()
    [DllImport(path)]
    public static extern int GetDeviceFreeRamSize();

// int GetDeviceTouchWidth()
    [DllImport(path)]
    public static extern int GetDeviceTouchWidth();

// int GetDeviceTouchHeight()
    [DllImport(path)]
    public static extern int GetDeviceTouchHeight();

// std::string * GetDeviceSerialNumber()
    [DllImport(path)]
    public static extern IntPtr GetDeviceSerialNumber();

// int GetDeviceVendorId()
    [DllImport(path)]
    public static extern int GetDeviceVendorId();

// int GetDeviceProductId()
    [DllImport(path)]
    public static extern int GetDeviceProductId();

// std::string * GetDeviceProductName()
    [DllImport(path)]
    public static extern IntPtr GetDeviceProductName();

// std::string * GetDeviceVendorName()
    [DllImport(path)]
    public static extern IntPtr GetDeviceVendorName();

// std::string * GetDeviceFirmwareVersion()
    [DllImport(path)]
    public static extern IntPtr GetDeviceFirmwareVersion();

// int GetDevicePadOpenState()
    [DllImport(path)]
    public static extern int GetDevicePadOpenState();

// std::string * GetDeviceCryptoIdInfo()
    [DllImport(path)]
    public static extern IntPtr GetDeviceCryptoIdInfo();

// ArrayList * GetDeviceCryptoIds()
    [DllImport(path)]
    public static extern IntPtr GetDeviceCryptoIds();

// int SetDeviceCryptoId(std::string * cryptoId)
    [DllImport(path)]
    public static extern int SetDeviceCryptoId(IntPtr cryptoId);

// string * GetCryptoIdDescription(string * cryptoId)
    [DllImport(path)]
    public static extern IntPtr GetCryptoIdDescription(IntPtr cryptoId);

// int GetCryptoIdPadCertLength(string * cryptoId)
    [DllImport(path)]
    public static extern int GetCryptoIdPadCertLength(IntPtr cryptoId);

// int GetCryptoIdPadNotaryLength(string * cryptoId)
    [DllImport(path)]
    public static extern int GetCryptoIdPadNotaryLength(IntPtr cryptoId);

// ArrayList * GetDeviceNotaryKeys()
    [DllImport(path)]
    public static extern IntPtr GetDeviceNotaryKeys();

// ArrayList * GetDeviceFeatures()
    [DllImport(path)]
    public static extern IntPtr GetDeviceFeatures();

// ArrayList * GetDeviceState()
    [DllImport(path)]
    public static extern IntPtr GetDeviceState();

// int GetDeviceTransPortProtocol()
    [DllImport(path)]
    public static extern int GetDeviceTransPortProtocol();

// int SetDeviceDisplayOrientation(int orientation)
    [DllImport(path)]
    public static extern int SetDeviceDisplayOrientation(int orientation);

// int SetDeviceBrightness(int brightness)
    [DllImport(path)]
    public static extern int SetDeviceBrightness(int brightness);

// int SetDeviceTransPortProtocol(int protocol)
    [DllImport(path)]
    public static extern int SetDeviceTransPortProtocol(int protocol);

// Size * GetDeviceDisplaySize()
    [DllImport(path)]
    public static extern IntPtr GetDeviceDisplaySize();

// Size * GetDeviceDisplaySizeSansBar()
    [DllImport(path)]
    public static extern IntPtr GetDeviceDisplaySizeSansBar();

// Size * GetDevicePixelSize()
    [DllImport(path)]
    public static extern IntPtr GetDevicePixelSize();

// int SetCommunicationType(int type, const char* address, int port)
    [DllImport(path)]
    public static extern int SetCommunicationType(int type, [MarshalAs(UnmanagedType.LPUTF8Str)] String address, int port);

// int SetPalette(int buffer, int startLineNo, int endLineNo, int xStartPosPalette0, int xStartPosPalette1)
    [DllImport(path)]
    public static extern int SetPalette(int buffer, int startLineNo, int endLineNo, int xStartPosPalette0, int xStartPosPalette1);

// int UpdatePaletteColors(int buffer, const unsigned char* _12octets)
    [DllImport(path)]
    public static extern int UpdatePaletteColors(int buffer, IntPtr _12octets);
    }
} 
