/*
 * Google.Protobuf message class for a single page record with thirteen scalar fields: text
 * identifiers, page number, pixel and dot sizes, hash, data, external id and an error code with
 * message. Values reach it through the property setters, the copy constructor, MergeFrom from
 * another instance, or InternalMergeFrom while parsing. They leave through InternalWriteTo, which
 * CalculateSize has to mirror byte for byte. The fields follow proto3 default rules: zero and the
 * empty string count as unset, so they are not written, add nothing to the hash and are not copied
 * by MergeFrom. Tags the parser does not recognise are kept in _unknownFields and written back
 * out, so a parse then write round trip keeps them.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace com.so.tyrConnector {

[global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
public sealed class TyrDocumentPageInfo : pb::IMessage<TyrDocumentPageInfo>
    , pb::IBufferMessage
{
  /// <summary>
  /// Stays null until parsing or MergeFrom meets an unrecognised tag. Every use checks for null or
  /// goes through a UnknownFieldSet helper that handles null.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<TyrDocumentPageInfo> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // The descriptor is looked up by position, so index 11 must match this message's place in the
    // TyrConnectorReflection file descriptor.
    get { return global::com.so.tyrConnector.TyrConnectorReflection.Descriptor.MessageTypes[11]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  /// <summary>
  /// The factory gives each parse a fresh empty instance, which the parser then fills through
  /// MergeFrom.
  /// </summary>
  private static readonly pb::MessageParser<TyrDocumentPageInfo> _parser = new pb::MessageParser<TyrDocumentPageInfo>(() => new TyrDocumentPageInfo());

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public TyrDocumentPageInfo() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public TyrDocumentPageInfo(TyrDocumentPageInfo other) : this() {
    // Strings are immutable, so copying each field by assignment gives an independent object. Only
    // the unknown field set needs a real clone, so that changes to one copy do not reach the
    // other.
    documentPageIsoId_ = other.documentPageIsoId_;
    documentId_ = other.documentId_;
    documentIsoId_ = other.documentIsoId_;
    page_ = other.page_;
    widthInPixels_ = other.widthInPixels_;
    heightInPixels_ = other.heightInPixels_;
    widthInDots_ = other.widthInDots_;
    heightInDots_ = other.heightInDots_;
    pageHash_ = other.pageHash_;
    pageData_ = other.pageData_;
    externalId_ = other.externalId_;
    errorCode_ = other.errorCode_;
    errorMessage_ = other.errorMessage_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public TyrDocumentPageInfo Clone() {
    return new TyrDocumentPageInfo(this);
  }

  /// <summary>Field number for the "document_page_iso_id" field.</summary>
  public const int DocumentPageIsoIdFieldNumber = 1;
  /// <summary>
  /// String fields start as "" rather than null, and their setters reject null. Code that reads
  /// them can therefore use .Length without a null check.
  /// </summary>
  private string documentPageIsoId_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string DocumentPageIsoId {
    get { return documentPageIsoId_; }
    set {
      // CheckNotNull throws ArgumentNullException for null. Use "" to clear the field.
      documentPageIsoId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "document_id" field.</summary>
  public const int DocumentIdFieldNumber = 2;
  /// <summary>
  /// Written as sfixed32, so any nonzero value, negative ones included, always takes 4 bytes on the
  /// wire.
  /// </summary>
  private int documentId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int DocumentId {
    get { return documentId_; }
    set {
      documentId_ = value;
    }
  }

  /// <summary>Field number for the "document_iso_id" field.</summary>
  public const int DocumentIsoIdFieldNumber = 3;
  private string documentIsoId_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string DocumentIsoId {
    get { return documentIsoId_; }
    set {
      documentIsoId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "page" field.</summary>
  public const int PageFieldNumber = 4;
  private int page_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Page {
    get { return page_; }
    set {
      page_ = value;
    }
  }

  /// <summary>Field number for the "width_in_pixels" field.</summary>
  public const int WidthInPixelsFieldNumber = 5;
  private int widthInPixels_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int WidthInPixels {
    get { return widthInPixels_; }
    set {
      widthInPixels_ = value;
    }
  }

  /// <summary>Field number for the "height_in_pixels" field.</summary>
  public const int HeightInPixelsFieldNumber = 6;
  private int heightInPixels_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int HeightInPixels {
    get { return heightInPixels_; }
    set {
      heightInPixels_ = value;
    }
  }

  /// <summary>Field number for the "width_in_dots" field.</summary>
  public const int WidthInDotsFieldNumber = 7;
  /// <summary>
  /// Doubles are written as 8 raw bytes, and only when the value compares unequal to 0D.
  /// </summary>
  private double widthInDots_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public double WidthInDots {
    get { return widthInDots_; }
    set {
      widthInDots_ = value;
    }
  }

  /// <summary>Field number for the "height_in_dots" field.</summary>
  public const int HeightInDotsFieldNumber = 8;
  private double heightInDots_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public double HeightInDots {
    get { return heightInDots_; }
    set {
      heightInDots_ = value;
    }
  }

  /// <summary>Field number for the "page_hash" field.</summary>
  public const int PageHashFieldNumber = 9;
  private string pageHash_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string PageHash {
    get { return pageHash_; }
    set {
      pageHash_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "page_data" field.</summary>
  public const int PageDataFieldNumber = 10;
  private string pageData_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string PageData {
    get { return pageData_; }
    set {
      pageData_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "external_id" field.</summary>
  public const int ExternalIdFieldNumber = 11;
  private string externalId_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string ExternalId {
    get { return externalId_; }
    set {
      externalId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "error_code" field.</summary>
  public const int ErrorCodeFieldNumber = 12;
  private int errorCode_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int ErrorCode {
    get { return errorCode_; }
    set {
      errorCode_ = value;
    }
  }

  /// <summary>Field number for the "error_message" field.</summary>
  public const int ErrorMessageFieldNumber = 13;
  private string errorMessage_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string ErrorMessage {
    get { return errorMessage_; }
    set {
      errorMessage_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    // A non-matching type becomes null through the as cast, so the typed overload returns false.
    return Equals(other as TyrDocumentPageInfo);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(TyrDocumentPageInfo other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Fields are compared in field-number order and the method returns at the first difference.
    // Strings compare by value through the != operator.
    if (DocumentPageIsoId != other.DocumentPageIsoId) return false;
    if (DocumentId != other.DocumentId) return false;
    if (DocumentIsoId != other.DocumentIsoId) return false;
    if (Page != other.Page) return false;
    if (WidthInPixels != other.WidthInPixels) return false;
    if (HeightInPixels != other.HeightInPixels) return false;
    // The protobuf bitwise comparer compares the bit patterns of the doubles, so two NaN values
    // with the same bits count as equal, unlike ==.
    if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(WidthInDots, other.WidthInDots)) return false;
    if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(HeightInDots, other.HeightInDots)) return false;
    if (PageHash != other.PageHash) return false;
    if (PageData != other.PageData) return false;
    if (ExternalId != other.ExternalId) return false;
    if (ErrorCode != other.ErrorCode) return false;
    if (ErrorMessage != other.ErrorMessage) return false;
    // Unknown fields take part in equality, so two messages with the same known fields but
    // different preserved unknown data are not equal.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // Each non-default field is XORed into the seed 1, so a field left at its default adds
    // nothing. Equal messages therefore get equal hashes, and a fresh instance hashes to 1.
    int hash = 1;
    if (DocumentPageIsoId.Length != 0) hash ^= DocumentPageIsoId.GetHashCode();
    if (DocumentId != 0) hash ^= DocumentId.GetHashCode();
    if (DocumentIsoId.Length != 0) hash ^= DocumentIsoId.GetHashCode();
    if (Page != 0) hash ^= Page.GetHashCode();
    if (WidthInPixels != 0) hash ^= WidthInPixels.GetHashCode();
    if (HeightInPixels != 0) hash ^= HeightInPixels.GetHashCode();
    if (WidthInDots != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(WidthInDots);
    if (HeightInDots != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(HeightInDots);
    if (PageHash.Length != 0) hash ^= PageHash.GetHashCode();
    if (PageData.Length != 0) hash ^= PageData.GetHashCode();
    if (ExternalId.Length != 0) hash ^= ExternalId.GetHashCode();
    if (ErrorCode != 0) hash ^= ErrorCode.GetHashCode();
    if (ErrorMessage.Length != 0) hash ^= ErrorMessage.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    // Renders the message as JSON for debugging; the DebuggerDisplay attribute on the class uses
    // this too.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    // WriteRawMessage routes back into InternalWriteTo through the IBufferMessage interface, so
    // the encoding lives in one place.
    output.WriteRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
    // Each tag is (field number << 3) | wire type, and all fit in one byte. Here field 1 with
    // length-delimited type 2 gives 10, and a string "ab" is written as 10, 2, 'a', 'b'.
    if (DocumentPageIsoId.Length != 0) {
      output.WriteRawTag(10);
      output.WriteString(DocumentPageIsoId);
    }
    if (DocumentId != 0) {
      // 21 is (2 << 3) | 5, wire type 5 being fixed 32-bit, followed by exactly 4 little-endian
      // bytes.
      output.WriteRawTag(21);
      output.WriteSFixed32(DocumentId);
    }
    if (DocumentIsoId.Length != 0) {
      output.WriteRawTag(26);
      output.WriteString(DocumentIsoId);
    }
    if (Page != 0) {
      output.WriteRawTag(37);
      output.WriteSFixed32(Page);
    }
    if (WidthInPixels != 0) {
      output.WriteRawTag(45);
      output.WriteSFixed32(WidthInPixels);
    }
    if (HeightInPixels != 0) {
      output.WriteRawTag(53);
      output.WriteSFixed32(HeightInPixels);
    }
    if (WidthInDots != 0D) {
      // 57 is (7 << 3) | 1, wire type 1 being fixed 64-bit, followed by the 8 bytes of the double.
      output.WriteRawTag(57);
      output.WriteDouble(WidthInDots);
    }
    if (HeightInDots != 0D) {
      output.WriteRawTag(65);
      output.WriteDouble(HeightInDots);
    }
    if (PageHash.Length != 0) {
      output.WriteRawTag(74);
      output.WriteString(PageHash);
    }
    if (PageData.Length != 0) {
      output.WriteRawTag(82);
      output.WriteString(PageData);
    }
    if (ExternalId.Length != 0) {
      output.WriteRawTag(90);
      output.WriteString(ExternalId);
    }
    if (ErrorCode != 0) {
      // 101 is (12 << 3) | 5. Field 12 still fits a one-byte tag, since only field numbers up to
      // 15 do.
      output.WriteRawTag(101);
      output.WriteSFixed32(ErrorCode);
    }
    if (ErrorMessage.Length != 0) {
      output.WriteRawTag(106);
      output.WriteString(ErrorMessage);
    }
    // Preserved unknown fields go last, after all known fields.
    if (_unknownFields != null) {
      _unknownFields.WriteTo(ref output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    // The total must equal the bytes InternalWriteTo emits, because callers size buffers and
    // length prefixes from it. A change to one method needs the same change in the other.
    int size = 0;
    if (DocumentPageIsoId.Length != 0) {
      // One byte of tag plus ComputeStringSize, which counts the varint length prefix and the
      // UTF-8 bytes. For "abc" that is 1 + 1 + 3 = 5.
      size += 1 + pb::CodedOutputStream.ComputeStringSize(DocumentPageIsoId);
    }
    if (DocumentId != 0) {
      // A fixed32 field costs one tag byte plus 4 data bytes, whatever the value. A DocumentId of
      // 1 or of -1 both add 5.
      size += 1 + 4;
    }
    if (DocumentIsoId.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(DocumentIsoId);
    }
    if (Page != 0) {
      size += 1 + 4;
    }
    if (WidthInPixels != 0) {
      size += 1 + 4;
    }
    if (HeightInPixels != 0) {
      size += 1 + 4;
    }
    if (WidthInDots != 0D) {
      // A double costs one tag byte plus 8 bytes.
      size += 1 + 8;
    }
    if (HeightInDots != 0D) {
      size += 1 + 8;
    }
    if (PageHash.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(PageHash);
    }
    if (PageData.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(PageData);
    }
    if (ExternalId.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(ExternalId);
    }
    if (ErrorCode != 0) {
      size += 1 + 4;
    }
    if (ErrorMessage.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(ErrorMessage);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(TyrDocumentPageInfo other) {
    // Merging from null changes nothing.
    if (other == null) {
      return;
    }
    // Only non-default values overwrite, so merging cannot reset a field to zero or "". To clear a
    // field, assign it directly.
    if (other.DocumentPageIsoId.Length != 0) {
      DocumentPageIsoId = other.DocumentPageIsoId;
    }
    if (other.DocumentId != 0) {
      DocumentId = other.DocumentId;
    }
    if (other.DocumentIsoId.Length != 0) {
      DocumentIsoId = other.DocumentIsoId;
    }
    if (other.Page != 0) {
      Page = other.Page;
    }
    if (other.WidthInPixels != 0) {
      WidthInPixels = other.WidthInPixels;
    }
    if (other.HeightInPixels != 0) {
      HeightInPixels = other.HeightInPixels;
    }
    if (other.WidthInDots != 0D) {
      WidthInDots = other.WidthInDots;
    }
    if (other.HeightInDots != 0D) {
      HeightInDots = other.HeightInDots;
    }
    if (other.PageHash.Length != 0) {
      PageHash = other.PageHash;
    }
    if (other.PageData.Length != 0) {
      PageData = other.PageData;
    }
    if (other.ExternalId.Length != 0) {
      ExternalId = other.ExternalId;
    }
    if (other.ErrorCode != 0) {
      ErrorCode = other.ErrorCode;
    }
    if (other.ErrorMessage.Length != 0) {
      ErrorMessage = other.ErrorMessage;
    }
    // Unknown fields from both sides are combined rather than replaced.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    // Parsing merges into the existing instance, so fields absent from the input keep their
    // current values.
    input.ReadRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
    uint tag;
    // ReadTag returns 0 at the end of the input, which ends the loop.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Any tag not listed below is stored, not dropped. That includes a known field number
          // arriving with a different wire type; for example field 2 sent as a varint has tag 16
          // and ends up here.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
          break;
        case 10: {
          // If a field appears more than once in the input, each later read overwrites the earlier
          // one, so the last value wins.
          DocumentPageIsoId = input.ReadString();
          break;
        }
        case 21: {
          // The case tags match the ones InternalWriteTo writes. A field must be read with the
          // same fixed or varint encoding it was written with.
          DocumentId = input.ReadSFixed32();
          break;
        }
        case 26: {
          DocumentIsoId = input.ReadString();
          break;
        }
        case 37: {
          Page = input.ReadSFixed32();
          break;
        }
        case 45: {
          WidthInPixels = input.ReadSFixed32();
          break;
        }
        case 53: {
          HeightInPixels = input.ReadSFixed32();
          break;
        }
        case 57: {
          WidthInDots = input.ReadDouble();
          break;
        }
        case 65: {
          HeightInDots = input.ReadDouble();
          break;
        }
        case 74: {
          PageHash = input.ReadString();
          break;
        }
        case 82: {
          PageData = input.ReadString();
          break;
        }
        case 90: {
          ExternalId = input.ReadString();
          break;
        }
        case 101: {
          ErrorCode = input.ReadSFixed32();
          break;
        }
        case 106: {
          ErrorMessage = input.ReadString();
          break;
        }
      }
    }
  }
}

}

#endregion
