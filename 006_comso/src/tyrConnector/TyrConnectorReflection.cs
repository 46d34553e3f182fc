#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace com.so.tyrConnector {

  /// <summary>Holder for reflection information generated from tyrConnector.proto</summary>
  public static class TyrConnectorReflection {
    #region Descriptor
    /// <summary>File descriptor for tyrConnector.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // Returns the field that the static constructor filled. The runtime runs that constructor
      // before this getter's first use, so a caller never sees an unset value. If the constructor
      // threw, for example on bad base64 or a type-table mismatch, every access here throws
      // TypeInitializationException instead, for the life of the application domain.
      get { return descriptor; }
    }
    /// <summary>
    /// This field is assigned only once, at the end of the static constructor, and nothing else in
    /// the class writes it. The public getter is the only way to read it, so the descriptor stays
    /// fixed once it is built.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// The runtime runs this type initializer at most once. Any threads that touch Descriptor at
    /// the same moment wait until it finishes. All decoding and descriptor building happens here,
    /// so the cost is paid on first use rather than at program start.
    /// </summary>
    static TyrConnectorReflection() {
      // string.Concat rebuilds one continuous base64 text from the quoted pieces before decoding.
      // The split into pieces only keeps the source lines short. The order of the pieces and every
      // character in them must stay exactly as they are, because FromGeneratedCode parses the
      // resulting bytes as a serialized descriptor. One changed character can make Convert throw
      // FormatException, or yield bytes that fail to parse, and either failure surfaces as a
      // TypeInitializationException on first access.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChJ0eXJDb25uZWN0b3IucHJvdG8aHGdvb2dsZS9wcm90b2J1Zi9zdHJ1Y3Qu",
            "cHJvdG8iPAoRVHlyQ29ubmVjdG9yU3RhdGUSEQoJZXJyb3JDb2RlGAEgASgP",
            "EhQKDGVycm9yTWVzc2FnZRgCIAEoCSJUCg5OdWxsYWJsZVN0cmluZxIqCgRu",
            "dWxsGAEgASgOMhouZ29vZ2xlLnByb3RvYnVmLk51bGxWYWx1ZUgAEg4KBGRh",
            "dGEYAiABKAlIAEIGCgRraW5kIr8CChBUeXJDb25uZWN0b3JJbmZvEg8KB3Zl",
            "cnNpb24YASABKAkSEAoIaG9zdE5hbWUYAiABKAkSEAoIaW50ZXJ2YWwYAyAB",
            "KA8SEwoLZGVsZXRlQWZ0ZXIYBCABKA8SGgoScmV0cnlCZWZvcmVJbnZhbGlk",
            "GAUgASgPEhMKC2xvZ0ZpbGVQYXRoGAYgASgJEhIKCmRiRmlsZVBhdGgYByAB",
            "KAkSFAoMdGVtcEZpbGVQYXRoGAggASgJEhAKCGNtZFRvUnVuGAkgASgJEhQK",
            "DGNtZFBhcmFtZXRlchgKIAEoCRIRCgllcnJvckNvZGUYCyABKA8SFAoMZXJy",
            "b3JNZXNzYWdlGAwgASgJEhAKCHVzZXJOYW1lGA0gASgJEhAKCHBhc3N3b3Jk",
            "GA4gASgJEhEKCXZlcnNpb25EQhgPIAEoCSJOChJUeXJVc2VyRGF0YVJlcXVl",
            "c3QSEAoIdXNlck5hbWUYASABKAkSEAoIcGFzc3dvcmQYAiABKAkSFAoMYWR2",
            "YW5jZWRJbmZvGAMgASgPIrMCCg9UeXJVc2VyRGF0YUluZm8SEAoIdXNlck5h",
            "bWUYASABKAkSEAoIcGFzc3dvcmQYAiABKAkSEQoJc2Vzc2lvbklkGAMgASgJ",
            "Eg8KB2hvc3RVUkwYBCABKAkSFAoMZXJyb3JDb3VudGVyGAUgASgPEhEKCWVy",
            "cm9yQ29kZRgGIAEoDxIUCgxlcnJvck1lc3NhZ2UYByABKAkSHgoWbm90YXJ5",
            "X3B1YmxpY19rZXlfaGFzaBgIIAEoCRIZChFub3RhcnlfcHVibGljX2tleRgJ",
            "IAEoCRIQCghzaG93X3RvYxgKIAEoCRIaChJzaG93X3BhZ2VzX3ByZXZpZXcY",
            "CyABKAkSHQoVZXh0cmFfcGFzc3dvcmRfcHJvbXB0GAwgASgJEhEKCXZhbGlk",
            "YXRlZBgNIAEoCCKwAQoSVHlyRG9jdW1lbnRSZXF1ZXN0EhAKCGZsYWdCaXRz",
            "GAEgASgPEg4KBnNvcnRlZBgCIAEoCBIVCg1zb3J0QXR0cmlidXRlGAMgASgJ",
            "EhUKDXNvcnREaXJlY3Rpb24YBCABKA8SIgoIdXNlckluZm8YBSABKAsyEC5U",
            "eXJVc2VyRGF0YUluZm8SJgoMZG9jdW1lbnRJbmZvGAYgASgLMhAuVHlyRG9j",
            "dW1lbnRJbmZvIpABChdUeXJGb3JtRmllbGREYXRhUmVxdWVzdBISCgpkb2N1",
            "bWVudElkGAEgASgPEhMKC2Zvcm1GaWVsZElkGAIgASgPEiIKCHVzZXJJbmZv",
            "GAMgASgLMhAuVHlyVXNlckRhdGFJbmZvEigKCWZpZWxkSW5mbxgEIAEoCzIV",
            "LlR5ckRvY3VtZW50RmllbGRJbmZvIpMBChdUeXJTaWduYXR1cmVEYXRhUmVx",
            "dWVzdBISCgpkb2N1bWVudElkGAEgASgPEhMKC3NpZ25hdHVyZUlkGAIgASgP",
            "EiIKCHVzZXJJbmZvGAMgASgLMhAuVHlyVXNlckRhdGFJbmZvEisKCWZpZWxk",
            "SW5mbxgEIAEoCzIYLlR5ckRvY3VtZW50U2lnRmllbGRJbmZvIkIKE1R5ckRv",
            "d25sb2FkUGRmUmVwbHkSDQoFZXJyb3IYASABKA8SDQoFY291bnQYAiABKA8S",
            "DQoFY2h1bmsYAyABKAwioQUKD1R5ckRvY3VtZW50SW5mbxIVCg1kb2N1bWVu",
            "dElzb0lkGAEgASgJEhIKCmRvY3VtZW50SWQYAiABKA8SGgoSc2lnbmF0dXJl",
            "UmVxdWVzdElkGAMgASgPEg8KB2NyZWF0ZWQYBCABKAkSDQoFcGFnZXMYBSAB",
            "KA8SEgoKcmVzb2x1dGlvbhgGIAEoDxIMCgRoYXNoGAcgASgJEgwKBG5hbWUY",
            "CCABKAkSCwoDZHVlGAkgASgJEhAKCHN0YXR1c0lkGAogASgPEg4KBnN0YXR1",
            "cxgLIAEoCRIQCgh0ZW1wbGF0ZRgMIAEoDxIdChVvdGhlclNpZ25hdHVyZXNO",
            "ZWVkZWQYDSABKA8SDwoHc2lnbmVycxgOIAEoCRISCgpsYXN0VXBkYXRlGA8g",
            "ASgJEhIKCmV4dGVybmFsSWQYECABKAkSHwoXYWxsb3dBZGRQaG90b0F0dGFj",
            "aG1lbnQYESABKA8SHgoWYWxsb3dBZGRQaG90b1NpZ25hdHVyZRgSIAEoDxIc",
            "ChRhbGxvd1NpbmdsZVNpZ25hdHVyZRgTIAEoDxIYChB0YXBfdG9fc2lnbl9v",
            "bmx5GBQgASgPEhEKCXNvcnRPcmRlchgVIAEoDxIOCgZzeW5jZWQYFiABKAgS",
            "GAoQaXNfZm9ybWZpZWxkX2RvYxgXIAEoDxIVCg1kZWxldGlvbl9kYXRlGBgg",
            "ASgJEhMKC2FjdGl2ZV9mcm9tGBkgASgJEhQKDGFjdGl2ZV91bnRpbBgaIAEo",
            "CRITCgtwZGZEb2N1bWVudBgbIAEoCRIWCg5wZGZEb2NSZWFsUGF0aBgcIAEo",
            "CRIQCgh1c2VyTmFtZRgdIAEoCRIRCgllcnJvckNvZGUYHiABKA8SFAoMZXJy",
            "b3JNZXNzYWdlGB8gASgJIsADChRUeXJEb2N1bWVudEZpZWxkSW5mbxIeChZk",
            "b2N1bWVudFBhZ2VGaWVsZElzb0lkGAEgASgJEhsKE2RvY3VtZW50UGFnZUZp",
            "ZWxkSWQYAiABKA8SFgoOZG9jdW1lbnRQYWdlSWQYBCABKA8SGQoRZG9jdW1l",
            "bnRQYWdlSXNvSWQYBSABKAkSDAoEcGFnZRgGIAEoDxINCgV0aXRsZRgHIAEo",
            "CRINCgV2YWx1ZRgIIAEoCRIMCgR0eXBlGAkgASgJEgwKBGZvbnQYCiABKAkS",
            "EAoIcGFyZW50SWQYCyABKA8SCQoBeBgMIAEoARIJCgF5GA0gASgBEg0KBXdp",
            "ZHRoGA4gASgBEg4KBmhlaWdodBgPIAEoARISCgpleHRlcm5hbElkGBAgASgJ",
            "Eg4KBnN0YXR1cxgRIAEoDxIRCgltYXhsZW5ndGgYEiABKA8SEQoJbXVsdGls",
            "aW5lGBMgASgPEhAKCHRleHRTaXplGBQgASgJEiQKHGlzV2lkdGhFeGNlZGVl",
            "ZEZvck1heExlblplcm8YFSABKAgSEQoJZXJyb3JDb2RlGBYgASgPEhQKDGVy",
            "cm9yTWVzc2FnZRgXIAEoCSKkAgoTVHlyRG9jdW1lbnRQYWdlSW5mbxIZChFk",
            "b2N1bWVudFBhZ2VJc29JZBgBIAEoCRISCgpkb2N1bWVudElkGAIgASgPEhUK",
            "DWRvY3VtZW50SXNvSWQYAyABKAkSDAoEcGFnZRgEIAEoDxIVCg13aWR0aElu",
            "UGl4ZWxzGAUgASgPEhYKDmhlaWdodEluUGl4ZWxzGAYgASgPEhMKC3dpZHRo",
            "SW5Eb3RzGAcgASgBEhQKDGhlaWdodEluRG90cxgIIAEoARIQCghwYWdlSGFz",
            "aBgJIAEoCRIQCghwYWdlRGF0YRgKIAEoCRISCgpleHRlcm5hbElkGAsgASgJ",
            "EhEKCWVycm9yQ29kZRgMIAEoDxIUCgxlcnJvck1lc3NhZ2UYDSABKAkirggK",
            "F1R5ckRvY3VtZW50U2lnRmllbGRJbmZvEhsKE3NpZ25hdHVyZUZpZWxkSXNv",
            "SWQYASABKAkSGAoQc2lnbmF0dXJlRmllbGRJZBgCIAEoDxIVCg1kb2N1bWVu",
            "dElzb0lkGAMgASgJEhIKCmRvY3VtZW50SWQYBCABKA8SDAoEcGFnZRgFIAEo",
            "DxINCgV0aXRsZRgGIAEoCRIJCgF4GAcgASgBEgkKAXkYCCABKAESDQoFd2lk",
            "dGgYCSABKAESDgoGaGVpZ2h0GAogASgBEg4KBnNpZ25lZBgLIAEoCRIQCghy",
            "ZWplY3RlZBgMIAEoCRIRCgltYW5kYXRvcnkYDSABKA8SFQoNc2lnbmF0dXJl",
            "VHlwZRgOIAEoDxIMCgRzeW5jGA8gASgJEhgKEGVuY3J5cHRlZEJpb2RhdGEY",
            "ECABKAkSGgoSZW5jcnlwdGVkUmFuZG9tS2V5GBEgASgJEhYKDnNpZ25hdHVy",
            "ZUltYWdlGBIgASgJEg4KBmFjdGl2ZRgTIAEoCBINCgVhZEhvYxgUIAEoCBIR",
            "CglhZEhvY0NvZGUYFSABKAkSEQoJYWRIb2NIb3N0GBYgASgJEhEKCWFkSG9j",
            "UG9ydBgXIAEoDxIRCglhZEhvY1BhdGgYGCABKAkSDgoGZmFpbGVkGBkgASgP",
            "EhIKCmV4dGVybmFsSWQYGiABKAkSEwoLc3RhbXBfaW1hZ2UYGyABKAkSFgoO",
            "c3RhbXBfcG9zaXRpb24YHCABKA8SFAoMbGluZW9uZV90ZXh0GB0gASgJEhQK",
            "DGxpbmV0d29fdGV4dBgeIAEoCRITCgt0ZXh0X2hlaWdodBgfIAEoARISCgp0",
            "ZXh0X3dpZHRoGCAgASgBEg4KBnRleHRfeBghIAEoARIOCgZ0ZXh0X3kYIiAB",
            "KAESEgoKdGV4dF9jb2xvchgjIAEoCRITCgtpbWFnZV93aWR0aBgkIAEoARIU",
            "CgxpbWFnZV9oZWlnaHQYJSABKAESDwoHb2Zmc2V0WBgmIAEoARIPCgdvZmZz",
            "ZXRZGCcgASgBEhoKEnByZWxpbWluYXJ5RG9jSGFzaBgoIAEoCRIZChFmaW5h",
            "bERvY3VtZW50SGFzaBgpIAEoCRIUCgxyc2FTaWduYXR1cmUYKiABKAkSGQoR",
            "ZGV2aWNlQ2VydGlmaWNhdGUYKyABKAkSFgoObm90YXJ5SW5mb1RleHQYLCAB",
            "KAkSDAoEbWlzYxgtIAEoCRIQCghsb2NhdGlvbhg4IAEoCRIOCgZyZWFzb24Y",
            "LyABKAkSEwoLY29udGFjdEluZm8YMCABKAkSEgoKZGV2aWNlVVVJRBgxIAEo",
            "CRITCgttYWNoaW5lTmFtZRgyIAEoCRIOCgZzdGF0dXMYMyABKA8SEQoJZXJy",
            "b3JDb2RlGDQgASgPEhQKDGVycm9yTWVzc2FnZRg1IAEoCTKJCAoMVHlyQ29u",
            "bmVjdG9yEjcKC2dldFNldHRpbmdzEhMuVHlyVXNlckRhdGFSZXF1ZXN0GhEu",
            "VHlyQ29ubmVjdG9ySW5mbyIAEjYKC3NldFNldHRpbmdzEhEuVHlyQ29ubmVj",
            "dG9ySW5mbxoSLlR5ckNvbm5lY3RvclN0YXRlIgASMgoHYWRkVXNlchITLlR5",
            "clVzZXJEYXRhUmVxdWVzdBoQLlR5clVzZXJEYXRhSW5mbyIAEjIKB2RlbFVz",
            "ZXISEy5UeXJVc2VyRGF0YVJlcXVlc3QaEC5UeXJVc2VyRGF0YUluZm8iABI0",
            "CgljaGVja1VzZXISEy5UeXJVc2VyRGF0YVJlcXVlc3QaEC5UeXJVc2VyRGF0",
            "YUluZm8iABI4CgtnZXRVc2VyTGlzdBITLlR5clVzZXJEYXRhUmVxdWVzdBoQ",
            "LlR5clVzZXJEYXRhSW5mbyIAMAESOwoOdXBsb2FkRG9jdW1lbnQSEy5UeXJE",
            "b2N1bWVudFJlcXVlc3QaEi5UeXJDb25uZWN0b3JTdGF0ZSIAEkEKEGRvd25s",
            "b2FkRG9jdW1lbnQSEy5UeXJEb2N1bWVudFJlcXVlc3QaFC5UeXJEb3dubG9h",
            "ZFBkZlJlcGx5IgAwARI6Cg9nZXREb2N1bWVudEluZm8SEy5UeXJEb2N1bWVu",
            "dFJlcXVlc3QaEC5UeXJEb2N1bWVudEluZm8iABI8Cg9nZXREb2N1bWVudExp",
            "c3QSEy5UeXJEb2N1bWVudFJlcXVlc3QaEC5UeXJEb2N1bWVudEluZm8iADAB",
            "EkoKGGdldERvY3VtZW50Rm9ybUZpZWxkTGlzdBITLlR5ckRvY3VtZW50UmVx",
            "dWVzdBoVLlR5ckRvY3VtZW50RmllbGRJbmZvIgAwARJEChNnZXREb2N1bWVu",
            "dFBhZ2VMaXN0EhMuVHlyRG9jdW1lbnRSZXF1ZXN0GhQuVHlyRG9jdW1lbnRQ",
            "YWdlSW5mbyIAMAESTAoXZ2V0RG9jdW1lbnRTaWdGaWVsZExpc3QSEy5UeXJE",
            "b2N1bWVudFJlcXVlc3QaGC5UeXJEb2N1bWVudFNpZ0ZpZWxkSW5mbyIAMAES",
            "RwoVc2V0U2lnRmllbGRBdHRyaWJ1dGVzEhguVHlyU2lnbmF0dXJlRGF0YVJl",
            "cXVlc3QaEi5UeXJDb25uZWN0b3JTdGF0ZSIAEkMKEWFkZFNpZ25hdHVyZUZp",
            "ZWxkEhguVHlyU2lnbmF0dXJlRGF0YVJlcXVlc3QaEi5UeXJDb25uZWN0b3JT",
            "dGF0ZSIAEkgKFnNldEZvcm1GaWVsZEF0dHJpYnV0ZXMSGC5UeXJGb3JtRmll",
            "bGREYXRhUmVxdWVzdBoSLlR5ckNvbm5lY3RvclN0YXRlIgBCLQoTY29tLnNv",
            "LnR5ckNvbm5lY3RvclABqgITY29tLnNvLnR5ckNvbm5lY3RvcmIGcHJvdG8z"));
      // The second argument lists the descriptors this file depends on, here only the Struct
      // well-known types, so that cross-file type references resolve while the descriptor is
      // built. In the outer GeneratedClrTypeInfo, the two nulls mean no top-level enums and no
      // extensions, and the array gives one entry per message. There are thirteen entries, and
      // their positions must match the message order inside the descriptor bytes. Within each
      // entry, the property-name array must follow field order, because reflection binds accessors
      // by these names. A renamed C# property or a reordered array therefore breaks initialization
      // or maps fields to the wrong accessors. For example, the NullableString entry names Null
      // and Data as properties plus the oneof Kind, so those two share one case and setting one
      // clears the other. The remaining null slots in every entry mean no nested enums, extensions
      // or nested messages.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::Google.Protobuf.WellKnownTypes.StructReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::com.so.tyrConnector.TyrConnectorState), global::com.so.tyrConnector.TyrConnectorState.Parser, new[]{ "ErrorCode", "ErrorMessage" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::com.so.tyrConnector.NullableString), global::com.so.tyrConnector.NullableString.Parser, new[]{ "Null", "Data" }, new[]{ "Kind" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::com.so.tyrConnector.TyrConnectorInfo), global::com.so.tyrConnector.TyrConnectorInfo.Parser, new[]{ "Version", "HostName", "Interval", "DeleteAfter", "RetryBeforeInvalid", "LogFilePath", "DbFilePath", "TempFilePath", "CmdToRun", "CmdParameter", "ErrorCode", "ErrorMessage", "UserName", "Password", "VersionDB" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::com.so.tyrConnector.TyrUserDataRequest), global::com.so.tyrConnector.TyrUserDataRequest.Parser, new[]{ "UserName", "Password", "AdvancedInfo" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::com.so.tyrConnector.TyrUserDataInfo), global::com.so.tyrConnector.TyrUserDataInfo.Parser, new[]{ "UserName", "Password", "SessionId", "HostURL", "ErrorCounter", "ErrorCode", "ErrorMessage", "NotaryPublicKeyHash", "NotaryPublicKey", "ShowToc", "ShowPagesPreview", "ExtraPasswordPrompt", "Validated" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::com.so.tyrConnector.TyrDocumentRequest), global::com.so.tyrConnector.TyrDocumentRequest.Parser, new[]{ "FlagBits", "Sorted", "SortAttribute", "SortDirection", "UserInfo", "DocumentInfo" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::com.so.tyrConnector.TyrFormFieldDataRequest), global::com.so.tyrConnector.TyrFormFieldDataRequest.Parser, new[]{ "DocumentId", "FormFieldId", "UserInfo", "FieldInfo" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::com.so.tyrConnector.TyrSignatureDataRequest), global::com.so.tyrConnector.TyrSignatureDataRequest.Parser, new[]{ "DocumentId", "SignatureId", "UserInfo", "FieldInfo" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::com.so.tyrConnector.TyrDownloadPdfReply), global::com.so.tyrConnector.TyrDownloadPdfReply.Parser, new[]{ "Error", "Count", "Chunk" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::com.so.tyrConnector.TyrDocumentInfo), global::com.so.tyrConnector.TyrDocumentInfo.Parser, new[]{ "DocumentIsoId", "DocumentId", "SignatureRequestId", "Created", "Pages", "Resolution", "Hash", "Name", "Due", "StatusId", "Status", "Template", "OtherSignaturesNeeded", "Signers", "LastUpdate", "ExternalId", "AllowAddPhotoAttachment", "AllowAddPhotoSignature", "AllowSingleSignature", "TapToSignOnly", "SortOrder", "Synced", "IsFormfieldDoc", "DeletionDate", "ActiveFrom", "ActiveUntil", "PdfDocument", "PdfDocRealPath", "UserName", "ErrorCode", "ErrorMessage" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::com.so.tyrConnector.TyrDocumentFieldInfo), global::com.so.tyrConnector.TyrDocumentFieldInfo.Parser, new[]{ "DocumentPageFieldIsoId", "DocumentPageFieldId", "DocumentPageId", "DocumentPageIsoId", "Page", "Title", "Value", "Type", "Font", "ParentId", "X", "Y", "Width", "Height", "ExternalId", "Status", "Maxlength", "Multiline", "TextSize", "IsWidthExcedeedForMaxLenZero", "ErrorCode", "ErrorMessage" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::com.so.tyrConnector.TyrDocumentPageInfo), global::com.so.tyrConnector.TyrDocumentPageInfo.Parser, new[]{ "DocumentPageIsoId", "DocumentId", "DocumentIsoId", "Page", "WidthInPixels", "HeightInPixels", "WidthInDots", "HeightInDots", "PageHash", "PageData", "ExternalId", "ErrorCode", "ErrorMessage" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::com.so.tyrConnector.TyrDocumentSigFieldInfo), global::com.so.tyrConnector.TyrDocumentSigFieldInfo.Parser, new[]{ "SignatureFieldIsoId", "SignatureFieldId", "DocumentIsoId", "DocumentId", "Page", "Title", "X", "Y", "Width", "Height", "Signed", "Rejected", "Mandatory", "SignatureType", "Sync", "EncryptedBiodata", "EncryptedRandomKey", "SignatureImage", "Active", "AdHoc", "AdHocCode", "AdHocHost", "AdHocPort", "AdHocPath", "Failed", "ExternalId", "StampImage", "StampPosition", "LineoneText", "LinetwoText", "TextHeight", "TextWidth", "TextX", "TextY", "TextColor", "ImageWidth", "ImageHeight", "OffsetX", "OffsetY", "PreliminaryDocHash", "FinalDocumentHash", "RsaSignature", "DeviceCertificate", "NotaryInfoText", "Misc", "Location", "Reason", "ContactInfo", "DeviceUUID", "MachineName", "Status", "ErrorCode", "ErrorMessage" }, null, null, null, null)
          }));
    }
    #endregion

  }
}

#endregion Designer generated code
