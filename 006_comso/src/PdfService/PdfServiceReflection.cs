#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Com.So.PdfService {

  /// <summary>Holder for reflection information generated from pdfService.proto</summary>
  public static class PdfServiceReflection {
    #region Descriptor
    /// <summary>
    /// Public entry point to the descriptor. The CLR runs the static constructor before the first
    /// access to any static member of this class, so a caller never sees the field before it is
    /// assigned. If that constructor throws, for example on malformed base64 or on a table that
    /// does not match the bytes, the class stays unusable and every later access throws
    /// TypeInitializationException instead of returning null.
    /// </summary>
    public static pbr::FileDescriptor Descriptor {
      // No lazy initialisation or locking is needed here, because the CLR runs the static
      // constructor once and makes other threads wait until it finishes.
      get { return descriptor; }
    }
    /// <summary>
    /// Backing store for Descriptor, assigned only in the static constructor. It has no setter and
    /// is not written anywhere else in this class, so after type initialisation it holds one
    /// descriptor for the rest of the process.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// The steps run in a fixed order: decode the text into bytes first, then build the descriptor
    /// from those bytes and the type table. The empty FileDescriptor array passed as the second
    /// argument means this descriptor declares no dependencies on other descriptor files. Because
    /// the table reads the static Parser property of each message class, this constructor also
    /// starts type initialisation of those classes when it runs.
    /// </summary>
    static PdfServiceReflection() {
      // string.Concat joins the fragments into one base64 text before decoding, so the line breaks
      // between fragments do not affect the result and no fragment has to be valid base64 on its
      // own. Convert.FromBase64String throws FormatException if the joined text has an invalid
      // length or a character outside the base64 alphabet. The decoded bytes are the serialized
      // descriptor that FromGeneratedCode reads, so changing any fragment changes the message
      // definitions that reflection reports.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChBwZGZTZXJ2aWNlLnByb3RvEhFjb20uc28ucGRmU2VydmljZSIcCgxIZWxs",
            "b1JlcXVlc3QSDAoEbmFtZRgBIAEoCSIdCgpIZWxsb1JlcGx5Eg8KB21lc3Nh",
            "Z2UYASABKAkiOgoOTG9hZFBkZlJlcXVlc3QSCgoCaWQYASABKAwSDQoFY291",
            "bnQYAiABKA8SDQoFY2h1bmsYAyABKAwiKQoMTG9hZFBkZlJlcGx5Eg0KBWVy",
            "cm9yGAEgASgPEgoKAm9rGAIgASgIIiAKEkRvd25sb2FkUGRmUmVxdWVzdBIK",
            "CgJpZBgBIAEoDCI/ChBEb3dubG9hZFBkZlJlcGx5Eg0KBWVycm9yGAEgASgP",
            "Eg0KBWNvdW50GAIgASgPEg0KBWNodW5rGAMgASgMIhkKC0ZyZWVSZXF1ZXN0",
            "EgoKAmlkGAEgASgMIhoKCUZyZWVSZXBseRINCgVlcnJvchgBIAEoDyI6ChFS",
            "ZW5kZXJQYWdlUmVxdWVzdBIKCgJpZBgBIAEoDBIMCgRwYWdlGAIgASgPEgsK",
            "A2RwaRgDIAEoDyI+Cg9SZW5kZXJQYWdlUmVwbHkSDQoFZXJyb3IYASABKA8S",
            "DQoFY291bnQYAiABKA8SDQoFY2h1bmsYAyABKAwiJQoXR2V0TnVtYmVyT2ZQ",
            "YWdlc1JlcXVlc3QSCgoCaWQYASABKAwiPQoVR2V0TnVtYmVyT2ZQYWdlc1Jl",
            "cGx5Eg0KBWVycm9yGAEgASgPEhUKDU51bWJlck9mUGFnZXMYAyABKA8iHQoP",
            "R2V0UGFnZXNSZXF1ZXN0EgoKAmlkGAEgASgMIiUKBFBhZ2USDQoFV2lkdGgY",
            "ASABKAESDgoGSGVpZ2h0GAIgASgBIkYKDUdldFBhZ2VzUmVwbHkSDQoFZXJy",
            "b3IYASABKA8SJgoFcGFnZXMYAiADKAsyFy5jb20uc28ucGRmU2VydmljZS5Q",
            "YWdlIi4KEFRlcm1pbmF0ZVJlcXVlc3QSCgoCaWQYASABKAwSDgoGc3RhdHVz",
            "GAIgASgPIh8KDlRlcm1pbmF0ZVJlcGx5Eg0KBWVycm9yGAEgASgPIisKD0Zp",
            "bmRUZXh0UmVxdWVzdBIKCgJpZBgBIAEoDBIMCgR0ZXh0GAIgASgJInsKCFBv",
            "c2l0aW9uEgsKA3JvdxgBIAEoARIOCgZjb2x1bW4YAiABKAESDQoFd2lkdGgY",
            "AyABKAESDgoGaGVpZ2h0GAQgASgBEgwKBHBhZ2UYBSABKA8SEQoJcGFnZVdp",
            "ZHRoGAYgASgBEhIKCnBhZ2VIZWlnaHQYByABKAEiPwoORmluZFRleHRSZXN1",
            "bHQSLQoIcG9zaXRpb24YASABKAsyGy5jb20uc28ucGRmU2VydmljZS5Qb3Np",
            "dGlvbiJSCg1GaW5kVGV4dFJlcGx5Eg0KBWVycm9yGAEgASgPEjIKB3Jlc3Vs",
            "dHMYAiADKAsyIS5jb20uc28ucGRmU2VydmljZS5GaW5kVGV4dFJlc3VsdCIg",
            "ChJHZXRBY3JvRm9ybVJlcXVlc3QSCgoCaWQYASABKAwiQgoKRmllbGRGbGFn",
            "cxIQCghyZWFkT25seRgBIAEoCBIQCghyZXF1aXJlZBgCIAEoCBIQCghub0V4",
            "cG9ydBgDIAEoCCJTCgtDb21tb25GbGFncxIRCglmaWVsZFR5cGUYASABKAkS",
            "MQoKZmllbGRGbGFncxgCIAEoCzIdLmNvbS5zby5wZGZTZXJ2aWNlLkZpZWxk",
            "RmxhZ3MiowEKC0J1dHRvbkZsYWdzEhUKDW5vVG9nZ2xlVG9PZmYYASABKAgS",
            "DQoFcmFkaW8YAiABKAgSEgoKcHVzaEJ1dHRvbhgDIAEoCBIWCg5yYWRpb3NJ",
            "blVuaXNvbhgEIAEoCBIPCgdjaGVja2VkGAUgASgIEjEKCnJhZGlvU3RhdGUY",
            "BiABKAsyHS5jb20uc28ucGRmU2VydmljZS5SYWRpb1N0YXRlIsIBCgtDaG9p",
            "Y2VTdGF0ZRIPCgdjaG9pY2VzGAEgAygJEhEKCXNlbGVjdGlvbhgCIAMoCRIN",
            "CgVDb21ibxgDIAEoCBIMCgRFZGl0GAQgASgIEgwKBFNvcnQYBSABKAgSEwoL",
            "TXVsdGlTZWxlY3QYBiABKAgSFwoPRG9Ob3RTcGVsbENoZWNrGAcgASgIEhkK",
            "EUNvbW1pdE9uU2V0Q2hhbmdlGAggASgIEhsKE29wdGlvbkRpc3BsYXlWYWx1",
            "ZXMYCSADKAkibwoOVGV4dEFwcGVhcmFuY2USEQoJZm9udEluZGV4GAEgASgP",
            "EhAKCGZvbnRTaXplGAIgASgPEgsKA3JlZBgDIAEoARINCgVncmVlbhgEIAEo",
            "ARIMCgRibHVlGAUgASgBEg4KBmlzR3JheRgGIAEoCCKQAQoJVGV4dFN0YXRl",
            "EgwKBHRleHQYASABKAkSEQoJbXVsdGlMaW5lGAIgASgIEhAKCHBhc3N3b3Jk",
            "GAMgASgIEhIKCmZpbGVTZWxlY3QYBCABKAgSFwoPZG9Ob3RTcGVsbENoZWNr",
            "GAUgASgIEhMKC2RvTm90U2Nyb2xsGAYgASgIEg4KBm1heExlbhgHIAEoDyJi",
            "Cg1TaWduYXR1cmVJbmZvEgwKBG5hbWUYASABKAkSEAoIbG9jYXRpb24YAyAB",
            "KAkSDgoGcmVhc29uGAIgASgJEhMKC2NvbnRhY3RJbmZvGAQgASgJEgwKBHRp",
            "bWUYBSABKAMiiQMKBUZpZWxkEgwKBG5hbWUYASABKAkSMwoLY29tbW9uRmxh",
            "Z3MYAiABKAsyHi5jb20uc28ucGRmU2VydmljZS5Db21tb25GbGFncxIzCgti",
            "dXR0b25GbGFncxgDIAEoCzIeLmNvbS5zby5wZGZTZXJ2aWNlLkJ1dHRvbkZs",
            "YWdzEi4KCXBvc2l0aW9ucxgEIAMoCzIbLmNvbS5zby5wZGZTZXJ2aWNlLlBv",
            "c2l0aW9uEjMKC2Nob2ljZVN0YXRlGAUgASgLMh4uY29tLnNvLnBkZlNlcnZp",
            "Y2UuQ2hvaWNlU3RhdGUSOQoOdGV4dEFwcGVhcmFuY2UYBiABKAsyIS5jb20u",
            "c28ucGRmU2VydmljZS5UZXh0QXBwZWFyYW5jZRIvCgl0ZXh0U3RhdGUYByAB",
            "KAsyHC5jb20uc28ucGRmU2VydmljZS5UZXh0U3RhdGUSNwoNc2lnbmF0dXJl",
            "SW5mbxgIIAEoCzIgLmNvbS5zby5wZGZTZXJ2aWNlLlNpZ25hdHVyZUluZm8i",
            "MAoKUmFkaW9TdGF0ZRIPCgdjaG9pY2VzGAEgAygJEhEKCXNlbGVjdGlvbhgC",
            "IAMoCSJLChBHZXRBY3JvRm9ybVJlcGx5Eg0KBWVycm9yGAEgASgPEigKBmZp",
            "ZWxkcxgCIAMoCzIYLmNvbS5zby5wZGZTZXJ2aWNlLkZpZWxkIkkKElVwZGF0",
            "ZUZpZWxkUmVxdWVzdBIKCgJpZBgBIAEoDBInCgVmaWVsZBgCIAEoCzIYLmNv",
            "bS5zby5wZGZTZXJ2aWNlLkZpZWxkIiEKEFVwZGF0ZUZpZWxkUmVwbHkSDQoF",
            "ZXJyb3IYASABKA8iaAoYQWRkU2lnbmF0dXJlRmllbGRSZXF1ZXN0EgoKAmlk",
            "GAEgASgMEhEKCWZpZWxkTmFtZRgCIAEoCRItCghwb3NpdGlvbhgDIAEoCzIb",
            "LmNvbS5zby5wZGZTZXJ2aWNlLlBvc2l0aW9uIicKFkFkZFNpZ25hdHVyZUZp",
            "ZWxkUmVwbHkSDQoFZXJyb3IYASABKA8iuwEKF1ByZXBhcmVTaWduYXR1cmVS",
            "ZXF1ZXN0EgoKAmlkGAEgASgMEhEKCWZpZWxkTmFtZRgCIAEoCRINCgVjb3Vu",
            "dBgDIAEoDxISCgppbWFnZUNodW5rGAQgASgMEgwKBHNpemUYBSABKA8SFwoP",
            "ZGlnZXN0QWxnb3JpdGhtGAYgASgJEjcKDXNpZ25hdHVyZUluZm8YByABKAsy",
            "IC5jb20uc28ucGRmU2VydmljZS5TaWduYXR1cmVJbmZvIj0KFVByZXBhcmVT",
            "aWduYXR1cmVSZXBseRINCgVlcnJvchgBIAEoDxIVCg1tZXNzYWdlRGlnZXN0",
            "GAIgASgMIkwKE1NpZ25EZXRhY2hlZFJlcXVlc3QSCgoCaWQYASABKAwSDQoF",
            "Y291bnQYAiABKA8SGgoSY21zU2lnbmVkRGF0YUNodW5rGAMgASgMIiIKEVNp",
            "Z25EZXRhY2hlZFJlcGx5Eg0KBWVycm9yGAEgASgPIjQKE0dldFNpZ25hdHVy",
            "ZVJlcXVlc3QSCgoCaWQYASABKAwSEQoJZmllbGROYW1lGAIgASgJIl8KEUdl",
            "dFNpZ25hdHVyZVJlcGx5Eg0KBWVycm9yGAEgASgPEg0KBWNvdW50GAIgASgP",
            "EhUKDWNtc1NpZ25lZERhdGEYAyABKAwSFQoNbWVzc2FnZURpZ2VzdBgEIAEo",
            "DCKDAQoQRHJhd0ltYWdlUmVxdWVzdBIKCgJpZBgBIAEoDBIRCglmaWVsZE5h",
            "bWUYAiABKAkSLQoIcG9zaXRpb24YAyABKAsyGy5jb20uc28ucGRmU2Vydmlj",
            "ZS5Qb3NpdGlvbhINCgVjb3VudBgEIAEoDxISCgppbWFnZUNodW5rGAUgASgM",
            "Ih8KDkRyYXdJbWFnZVJlcGx5Eg0KBWVycm9yGAEgASgPIh4KEFByaW50UGF0",
            "aFJlcXVlc3QSCgoCaWQYASABKAwiLQoOUHJpbnRQYXRoUmVwbHkSDQoFZXJy",
            "b3IYASABKA8SDAoEcGF0aBgCIAEoCSIiChRQcmludFNlcnZpY2VzUmVxdWVz",
            "dBIKCgJpZBgBIAEoDCIyChJQcmludFNlcnZpY2VzUmVwbHkSDQoFZXJyb3IY",
            "ASABKA8SDQoFbmFtZXMYAiADKAkiVAoSRXh0cmFjdFRleHRSZXF1ZXN0EgoK",
            "AmlkGAEgASgMEg0KBXN0YXJ0GAIgASgPEgsKA2VuZBgDIAEoDxIWCg5zb3J0",
            "QnlQb3NpdGlvbhgEIAEoCCI9ChBFeHRyYWN0VGV4dFJlcGx5Eg0KBWVycm9y",
            "GAEgASgPEgwKBHBhZ2UYAiABKA8SDAoEdGV4dBgDIAEoCTKqAQoHR3JlZXRl",
            "chJMCghTYXlIZWxsbxIfLmNvbS5zby5wZGZTZXJ2aWNlLkhlbGxvUmVxdWVz",
            "dBodLmNvbS5zby5wZGZTZXJ2aWNlLkhlbGxvUmVwbHkiABJRCg1TYXlIZWxs",
            "b0FnYWluEh8uY29tLnNvLnBkZlNlcnZpY2UuSGVsbG9SZXF1ZXN0Gh0uY29t",
            "LnNvLnBkZlNlcnZpY2UuSGVsbG9SZXBseSIAMpoNCgpQZGZTZXJ2aWNlElEK",
            "B0xvYWRQZGYSIS5jb20uc28ucGRmU2VydmljZS5Mb2FkUGRmUmVxdWVzdBof",
            "LmNvbS5zby5wZGZTZXJ2aWNlLkxvYWRQZGZSZXBseSIAKAESXQoLRG93bmxv",
            "YWRQZGYSJS5jb20uc28ucGRmU2VydmljZS5Eb3dubG9hZFBkZlJlcXVlc3Qa",
            "Iy5jb20uc28ucGRmU2VydmljZS5Eb3dubG9hZFBkZlJlcGx5IgAwARJGCgRG",
            "cmVlEh4uY29tLnNvLnBkZlNlcnZpY2UuRnJlZVJlcXVlc3QaHC5jb20uc28u",
            "cGRmU2VydmljZS5GcmVlUmVwbHkiABJaCgpSZW5kZXJQYWdlEiQuY29tLnNv",
            "LnBkZlNlcnZpY2UuUmVuZGVyUGFnZVJlcXVlc3QaIi5jb20uc28ucGRmU2Vy",
            "dmljZS5SZW5kZXJQYWdlUmVwbHkiADABEmoKEEdldE51bWJlck9mUGFnZXMS",
            "Ki5jb20uc28ucGRmU2VydmljZS5HZXROdW1iZXJPZlBhZ2VzUmVxdWVzdBoo",
            "LmNvbS5zby5wZGZTZXJ2aWNlLkdldE51bWJlck9mUGFnZXNSZXBseSIAElIK",
            "CEdldFBhZ2VzEiIuY29tLnNvLnBkZlNlcnZpY2UuR2V0UGFnZXNSZXF1ZXN0",
            "GiAuY29tLnNvLnBkZlNlcnZpY2UuR2V0UGFnZXNSZXBseSIAElUKCVRlcm1p",
            "bmF0ZRIjLmNvbS5zby5wZGZTZXJ2aWNlLlRlcm1pbmF0ZVJlcXVlc3QaIS5j",
            "b20uc28ucGRmU2VydmljZS5UZXJtaW5hdGVSZXBseSIAElIKCEZpbmRUZXh0",
            "EiIuY29tLnNvLnBkZlNlcnZpY2UuRmluZFRleHRSZXF1ZXN0GiAuY29tLnNv",
            "LnBkZlNlcnZpY2UuRmluZFRleHRSZXBseSIAElsKC0dldEFjcm9Gb3JtEiUu",
            "Y29tLnNvLnBkZlNlcnZpY2UuR2V0QWNyb0Zvcm1SZXF1ZXN0GiMuY29tLnNv",
            "LnBkZlNlcnZpY2UuR2V0QWNyb0Zvcm1SZXBseSIAElsKC1VwZGF0ZUZpZWxk",
            "EiUuY29tLnNvLnBkZlNlcnZpY2UuVXBkYXRlRmllbGRSZXF1ZXN0GiMuY29t",
            "LnNvLnBkZlNlcnZpY2UuVXBkYXRlRmllbGRSZXBseSIAEm0KEUFkZFNpZ25h",
            "dHVyZUZpZWxkEisuY29tLnNvLnBkZlNlcnZpY2UuQWRkU2lnbmF0dXJlRmll",
            "bGRSZXF1ZXN0GikuY29tLnNvLnBkZlNlcnZpY2UuQWRkU2lnbmF0dXJlRmll",
            "bGRSZXBseSIAEmwKEFByZXBhcmVTaWduYXR1cmUSKi5jb20uc28ucGRmU2Vy",
            "dmljZS5QcmVwYXJlU2lnbmF0dXJlUmVxdWVzdBooLmNvbS5zby5wZGZTZXJ2",
            "aWNlLlByZXBhcmVTaWduYXR1cmVSZXBseSIAKAESYAoMU2lnbkRldGFjaGVk",
            "EiYuY29tLnNvLnBkZlNlcnZpY2UuU2lnbkRldGFjaGVkUmVxdWVzdBokLmNv",
            "bS5zby5wZGZTZXJ2aWNlLlNpZ25EZXRhY2hlZFJlcGx5IgAoARJgCgxHZXRT",
            "aWduYXR1cmUSJi5jb20uc28ucGRmU2VydmljZS5HZXRTaWduYXR1cmVSZXF1",
            "ZXN0GiQuY29tLnNvLnBkZlNlcnZpY2UuR2V0U2lnbmF0dXJlUmVwbHkiADAB",
            "ElcKCURyYXdJbWFnZRIjLmNvbS5zby5wZGZTZXJ2aWNlLkRyYXdJbWFnZVJl",
            "cXVlc3QaIS5jb20uc28ucGRmU2VydmljZS5EcmF3SW1hZ2VSZXBseSIAKAES",
            "VQoJUHJpbnRQYXRoEiMuY29tLnNvLnBkZlNlcnZpY2UuUHJpbnRQYXRoUmVx",
            "dWVzdBohLmNvbS5zby5wZGZTZXJ2aWNlLlByaW50UGF0aFJlcGx5IgASYQoN",
            "UHJpbnRTZXJ2aWNlcxInLmNvbS5zby5wZGZTZXJ2aWNlLlByaW50U2Vydmlj",
            "ZXNSZXF1ZXN0GiUuY29tLnNvLnBkZlNlcnZpY2UuUHJpbnRTZXJ2aWNlc1Jl",
            "cGx5IgASXQoLRXh0cmFjdFRleHQSJS5jb20uc28ucGRmU2VydmljZS5FeHRy",
            "YWN0VGV4dFJlcXVlc3QaIy5jb20uc28ucGRmU2VydmljZS5FeHRyYWN0VGV4",
            "dFJlcGx5IgAwAUIVChFjb20uc28ucGRmU2VydmljZVABYgZwcm90bzM="));
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(null, null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.So.PdfService.HelloRequest), global::Com.So.PdfService.HelloRequest.Parser, new[]{ "Name" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.So.PdfService.HelloReply), global::Com.So.PdfService.HelloReply.Parser, new[]{ "Message" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.So.PdfService.LoadPdfRequest), global::Com.So.PdfService.LoadPdfRequest.Parser, new[]{ "Id", "Count", "Chunk" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.So.PdfService.LoadPdfReply), global::Com.So.PdfService.LoadPdfReply.Parser, new[]{ "Error", "Ok" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.So.PdfService.DownloadPdfRequest), global::Com.So.PdfService.DownloadPdfRequest.Parser, new[]{ "Id" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.So.PdfService.DownloadPdfReply), global::Com.So.PdfService.DownloadPdfReply.Parser, new[]{ "Error", "Count", "Chunk" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.So.PdfService.FreeRequest), global::Com.So.PdfService.FreeRequest.Parser, new[]{ "Id" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.So.PdfService.FreeReply), global::Com.So.PdfService.FreeReply.Parser, new[]{ "Error" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.So.PdfService.RenderPageRequest), global::Com.So.PdfService.RenderPageRequest.Parser, new[]{ "Id", "Page", "Dpi" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.So.PdfService.RenderPageReply), global::Com.So.PdfService.RenderPageReply.Parser, new[]{ "Error", "Count", "Chunk" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.So.PdfService.GetNumberOfPagesRequest), global::Com.So.PdfService.GetNumberOfPagesRequest.Parser, new[]{ "Id" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.So.PdfService.GetNumberOfPagesReply), global::Com.So.PdfService.GetNumberOfPagesReply.Parser, new[]{ "Error", "NumberOfPages" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.So.PdfService.GetPagesRequest), global::Com.So.PdfService.GetPagesRequest.Parser, new[]{ "Id" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.So.PdfService.Page), global::Com.So.PdfService.Page.Parser, new[]{ "Width", "Height" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.So.PdfService.GetPagesReply), global::Com.So.PdfService.GetPagesReply.Parser, new[]{ "Error", "Pages" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.So.PdfService.TerminateRequest), global::Com.So.PdfService.TerminateRequest.Parser, new[]{ "Id", "Status" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.So.PdfService.TerminateReply), global::Com.So.PdfService.TerminateReply.Parser, new[]{ "Error" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.So.PdfService.FindTextRequest), global::Com.So.PdfService.FindTextRequest.Parser, new[]{ "Id", "Text" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.So.PdfService.Position), global::Com.So.PdfService.Position.Parser, new[]{ "Row", "Column", "Width", "Height", "Page", "PageWidth", "PageHeight" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.So.PdfService.FindTextResult), global::Com.So.PdfService.FindTextResult.Parser, new[]{ "Position" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.So.PdfService.FindTextReply), global::Com.So.PdfService.FindTextReply.Parser, new[]{ "Error", "Results" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.So.PdfService.GetAcroFormRequest), global::Com.So.PdfService.GetAcroFormRequest.Parser, new[]{ "Id" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.So.PdfService.FieldFlags), global::Com.So.PdfService.FieldFlags.Parser, new[]{ "ReadOnly", "Required", "NoExport" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.So.PdfService.CommonFlags), global::Com.So.PdfService.CommonFlags.Parser, new[]{ "FieldType", "FieldFlags" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.So.PdfService.ButtonFlags), global::Com.So.PdfService.ButtonFlags.Parser, new[]{ "NoToggleToOff", "Radio", "PushButton", "RadiosInUnison", "Checked", "RadioState" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.So.PdfService.ChoiceState), global::Com.So.PdfService.ChoiceState.Parser, new[]{ "Choices", "Selection", "Combo", "Edit", "Sort", "MultiSelect", "DoNotSpellCheck", "CommitOnSetChange", "OptionDisplayValues" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.So.PdfService.TextAppearance), global::Com.So.PdfService.TextAppearance.Parser, new[]{ "FontIndex", "FontSize", "Red", "Green", "Blue", "IsGray" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.So.PdfService.TextState), global::Com.So.PdfService.TextState.Parser, new[]{ "Text", "MultiLine", "Password", "FileSelect", "DoNotSpellCheck", "DoNotScroll", "MaxLen" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.So.PdfService.SignatureInfo), global::Com.So.PdfService.SignatureInfo.Parser, new[]{ "Name", "Location", "Reason", "ContactInfo", "Time" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.So.PdfService.Field), global::Com.So.PdfService.Field.Parser, new[]{ "Name", "CommonFlags", "ButtonFlags", "Positions", "ChoiceState", "TextAppearance", "TextState", "SignatureInfo" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.So.PdfService.RadioState), global::Com.So.PdfService.RadioState.Parser, new[]{ "Choices", "Selection" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.So.PdfService.GetAcroFormReply), global::Com.So.PdfService.GetAcroFormReply.Parser, new[]{ "Error", "Fields" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.So.PdfService.UpdateFieldRequest), global::Com.So.PdfService.UpdateFieldRequest.Parser, new[]{ "Id", "Field" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.So.PdfService.UpdateFieldReply), global::Com.So.PdfService.UpdateFieldReply.Parser, new[]{ "Error" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.So.PdfService.AddSignatureFieldRequest), global::Com.So.PdfService.AddSignatureFieldRequest.Parser, new[]{ "Id", "FieldName", "Position" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.So.PdfService.AddSignatureFieldReply), global::Com.So.PdfService.AddSignatureFieldReply.Parser, new[]{ "Error" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.So.PdfService.PrepareSignatureRequest), global::Com.So.PdfService.PrepareSignatureRequest.Parser, new[]{ "Id", "FieldName", "Count", "ImageChunk", "Size", "DigestAlgorithm", "SignatureInfo" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.So.PdfService.PrepareSignatureReply), global::Com.So.PdfService.PrepareSignatureReply.Parser, new[]{ "Error", "MessageDigest" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.So.PdfService.SignDetachedRequest), global::Com.So.PdfService.SignDetachedRequest.Parser, new[]{ "Id", "Count", "CmsSignedDataChunk" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.So.PdfService.SignDetachedReply), global::Com.So.PdfService.SignDetachedReply.Parser, new[]{ "Error" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.So.PdfService.GetSignatureRequest), global::Com.So.PdfService.GetSignatureRequest.Parser, new[]{ "Id", "FieldName" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.So.PdfService.GetSignatureReply), global::Com.So.PdfService.GetSignatureReply.Parser, new[]{ "Error", "Count", "CmsSignedData", "MessageDigest" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.So.PdfService.DrawImageRequest), global::Com.So.PdfService.DrawImageRequest.Parser, new[]{ "Id", "FieldName", "Position", "Count", "ImageChunk" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.So.PdfService.DrawImageReply), global::Com.So.PdfService.DrawImageReply.Parser, new[]{ "Error" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.So.PdfService.PrintPathRequest), global::Com.So.PdfService.PrintPathRequest.Parser, new[]{ "Id" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.So.PdfService.PrintPathReply), global::Com.So.PdfService.PrintPathReply.Parser, new[]{ "Error", "Path" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.So.PdfService.PrintServicesRequest), global::Com.So.PdfService.PrintServicesRequest.Parser, new[]{ "Id" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.So.PdfService.PrintServicesReply), global::Com.So.PdfService.PrintServicesReply.Parser, new[]{ "Error", "Names" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.So.PdfService.ExtractTextRequest), global::Com.So.PdfService.ExtractTextRequest.Parser, new[]{ "Id", "Start", "End", "SortByPosition" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Com.So.PdfService.ExtractTextReply), global::Com.So.PdfService.ExtractTextReply.Parser, new[]{ "Error", "Page", "Text" }, null, null, null)
          }));
    }
    #endregion
  }
}

#endregion Designer generated code
