/*
 * Defines three protocol-buffer message classes for connector requests. One carries flag bits,
 * sort options and nested user and document info; the other two each pair a document id and a
 * form-field or signature id with nested user and field info. Each class follows one cycle: a
 * parser factory makes an empty instance, InternalMergeFrom fills it tag by tag from wire input,
 * and CalculateSize and InternalWriteTo produce the encoded bytes. Clone, MergeFrom, Equals and
 * GetHashCode work on the in-memory values. Default scalars and null sub-messages count as absent,
 * and unrecognised tags are kept so they survive a read-then-write round trip.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace com.so.tyrConnector {

#region Messages
/// <summary>
///*
///The api request message to trigger the SmartActions on exising trail document.
/// </summary>
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
public sealed partial class TyrDocumentRequest : pb::IMessage<TyrDocumentRequest>, pb::IBufferMessage {
  /// <summary>
  /// One shared parser per type; its factory supplies the empty instance that parsing fills, so
  /// every parsed message starts from default field values.
  /// </summary>
  private static readonly pb::MessageParser<TyrDocumentRequest> _parser = new pb::MessageParser<TyrDocumentRequest>(() => new TyrDocumentRequest());
  /// <summary>
  /// Holds fields read from input whose tags this class does not handle; it stays null until one is
  /// met and is written back after the known fields.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<TyrDocumentRequest> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Returns the entry at index 5 of TyrConnectorReflection's message list, which ties this class
    // to the schema description that reflection-based tools such as the JSON formatter in ToString
    // rely on.
    get { return global::com.so.tyrConnector.TyrConnectorReflection.Descriptor.MessageTypes[5]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public TyrDocumentRequest() {
    // OnConstruction is a partial method; unless another part of this partial class implements it,
    // the call does nothing.
    OnConstruction();
  }

  partial void OnConstruction();

  /// <summary>
  /// Copy constructor giving a deep copy: scalars and the immutable string are copied directly,
  /// while each present sub-message is cloned so edits to the copy never reach the source; a null
  /// sub-message stays null.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public TyrDocumentRequest(TyrDocumentRequest other) : this() {
    flagBits_ = other.flagBits_;
    sorted_ = other.sorted_;
    sortAttribute_ = other.sortAttribute_;
    sortDirection_ = other.sortDirection_;
    userInfo_ = other.userInfo_ != null ? other.userInfo_.Clone() : null;
    documentInfo_ = other.documentInfo_ != null ? other.documentInfo_.Clone() : null;
    // The retained unknown fields are cloned so the two messages do not share one set.
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public TyrDocumentRequest Clone() {
    return new TyrDocumentRequest(this);
  }

  /// <summary>Field number for the "flag_bits" field.</summary>
  public const int FlagBitsFieldNumber = 1;
  /// <summary>
  /// Encoded as sfixed32 under tag 13, so any nonzero value, negatives included, always takes four
  /// bytes on the wire; zero is treated as unset and omitted.
  /// </summary>
  private int flagBits_;
  /// <summary>
  ///*
  ///The flag bits specified by the connector request like request type.
  ///See the * GET_DOCUMENT_FIELDS = 8 to get all the document fields.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int FlagBits {
    get { return flagBits_; }
    set {
      flagBits_ = value;
    }
  }

  /// <summary>Field number for the "sorted" field.</summary>
  public const int SortedFieldNumber = 2;
  /// <summary>
  /// False is the default and is never written; only true goes on the wire, under tag 16.
  /// </summary>
  private bool sorted_;
  /// <summary>
  ///*
  ///The boolean whether the document  is sorted or not?
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Sorted {
    get { return sorted_; }
    set {
      sorted_ = value;
    }
  }

  /// <summary>Field number for the "sort_attribute" field.</summary>
  public const int SortAttributeFieldNumber = 3;
  /// <summary>
  /// Starts as an empty string rather than null, so the Length checks in sizing, writing and
  /// hashing never meet null.
  /// </summary>
  private string sortAttribute_ = "";
  /// <summary>
  ///*
  ///The attribute name for sorting.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string SortAttribute {
    get { return sortAttribute_; }
    set {
      // Null is rejected with ArgumentNullException, keeping the never-null rule the Length checks
      // rely on; assign an empty string to clear the field.
      sortAttribute_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "sort_direction" field.</summary>
  public const int SortDirectionFieldNumber = 4;
  /// <summary>
  /// Sent as sfixed32 under tag 37, four bytes whenever nonzero.
  /// </summary>
  private int sortDirection_;
  /// <summary>
  ///* default value is 0 = ascending.
  ///The direction of the sorting.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int SortDirection {
    get { return sortDirection_; }
    set {
      sortDirection_ = value;
    }
  }

  /// <summary>Field number for the "user_info" field.</summary>
  public const int UserInfoFieldNumber = 5;
  /// <summary>
  /// Null means the sub-message is absent; it is then skipped when writing and sizing, and compares
  /// equal only to another null.
  /// </summary>
  private global::com.so.tyrConnector.TyrUserDataInfo userInfo_;
  /// <summary>
  ///*
  ///Describes all the user info, including user id, email, verfication etc.
  ///Refer tyrUserInfo message for more information
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::com.so.tyrConnector.TyrUserDataInfo UserInfo {
    get { return userInfo_; }
    set {
      // The reference is stored as given, null included, so the caller and this message hold the
      // same object afterwards.
      userInfo_ = value;
    }
  }

  /// <summary>Field number for the "document_info" field.</summary>
  public const int DocumentInfoFieldNumber = 6;
  private global::com.so.tyrConnector.TyrDocumentInfo documentInfo_;
  /// <summary>
  ///*
  ///Describes the document info like document id or document name.
  ///Refer tyrDocumentInfo message for more information.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::com.so.tyrConnector.TyrDocumentInfo DocumentInfo {
    get { return documentInfo_; }
    set {
      documentInfo_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    // The as cast turns null or any other type into null, which the typed overload reports as not
    // equal.
    return Equals(other as TyrDocumentRequest);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(TyrDocumentRequest other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Fields are compared one by one; SortAttribute uses string equality, so two distinct string
    // instances with the same text match.
    if (FlagBits != other.FlagBits) return false;
    if (Sorted != other.Sorted) return false;
    if (SortAttribute != other.SortAttribute) return false;
    if (SortDirection != other.SortDirection) return false;
    // object.Equals handles one or both sub-messages being null before calling their own Equals.
    if (!object.Equals(UserInfo, other.UserInfo)) return false;
    if (!object.Equals(DocumentInfo, other.DocumentInfo)) return false;
    // Unknown fields count too, so two messages read from inputs that differ only in unrecognised
    // fields are not equal.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // Seeded with 1, then XORed with the hash of each non-default field; a field at its default
    // adds nothing, just as it adds nothing to the encoded form.
    int hash = 1;
    if (FlagBits != 0) hash ^= FlagBits.GetHashCode();
    if (Sorted != false) hash ^= Sorted.GetHashCode();
    if (SortAttribute.Length != 0) hash ^= SortAttribute.GetHashCode();
    if (SortDirection != 0) hash ^= SortDirection.GetHashCode();
    if (userInfo_ != null) hash ^= UserInfo.GetHashCode();
    if (documentInfo_ != null) hash ^= DocumentInfo.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    // WriteRawMessage routes to InternalWriteTo through the IBufferMessage interface.
    output.WriteRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
    // Fields are written in ascending field-number order, each only when not default. A raw tag is
    // the field number shifted left three bits plus the wire type: 13 = 1<<3|5 (fixed 32-bit), 16
    // = 2<<3|0 (varint), 26 = 3<<3|2 (length-delimited), and likewise 37, 42 and 50 for fields 4,
    // 5 and 6.
    if (FlagBits != 0) {
      output.WriteRawTag(13);
      output.WriteSFixed32(FlagBits);
    }
    if (Sorted != false) {
      output.WriteRawTag(16);
      output.WriteBool(Sorted);
    }
    if (SortAttribute.Length != 0) {
      output.WriteRawTag(26);
      output.WriteString(SortAttribute);
    }
    if (SortDirection != 0) {
      output.WriteRawTag(37);
      output.WriteSFixed32(SortDirection);
    }
    // WriteMessage writes a length prefix followed by the nested message's bytes.
    if (userInfo_ != null) {
      output.WriteRawTag(42);
      output.WriteMessage(UserInfo);
    }
    if (documentInfo_ != null) {
      output.WriteRawTag(50);
      output.WriteMessage(DocumentInfo);
    }
    // Unknown fields go last, in the form they were read.
    if (_unknownFields != null) {
      _unknownFields.WriteTo(ref output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    // Must stay in step with InternalWriteTo, condition for condition, since buffer sizes and
    // nested length prefixes come from this value. Each field costs one tag byte; fixed32 adds 4
    // and bool adds 1. For FlagBits = 8, Sorted = true and SortAttribute = "name": (1+4) + (1+1) +
    // (1+1+4) = 13 bytes, the string counting a one-byte length prefix and four UTF-8 bytes.
    int size = 0;
    if (FlagBits != 0) {
      size += 1 + 4;
    }
    if (Sorted != false) {
      size += 1 + 1;
    }
    if (SortAttribute.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(SortAttribute);
    }
    if (SortDirection != 0) {
      size += 1 + 4;
    }
    if (userInfo_ != null) {
      // ComputeMessageSize counts the nested message's length prefix plus its own CalculateSize
      // result.
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(UserInfo);
    }
    if (documentInfo_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(DocumentInfo);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(TyrDocumentRequest other) {
    // Merging null is a no-op.
    if (other == null) {
      return;
    }
    // Only non-default scalars overwrite, so merging a message whose FlagBits is 0 leaves this
    // FlagBits unchanged; merging can never reset a field to its default.
    if (other.FlagBits != 0) {
      FlagBits = other.FlagBits;
    }
    if (other.Sorted != false) {
      Sorted = other.Sorted;
    }
    if (other.SortAttribute.Length != 0) {
      SortAttribute = other.SortAttribute;
    }
    if (other.SortDirection != 0) {
      SortDirection = other.SortDirection;
    }
    // A present sub-message is merged recursively into the existing one, created empty first if
    // needed, rather than replacing it, so fields set only on this side survive.
    if (other.userInfo_ != null) {
      if (userInfo_ == null) {
        UserInfo = new global::com.so.tyrConnector.TyrUserDataInfo();
      }
      UserInfo.MergeFrom(other.UserInfo);
    }
    if (other.documentInfo_ != null) {
      if (documentInfo_ == null) {
        DocumentInfo = new global::com.so.tyrConnector.TyrDocumentInfo();
      }
      DocumentInfo.MergeFrom(other.DocumentInfo);
    }
    // Unknown fields from other are added to this message's set.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    // ReadRawMessage drives InternalMergeFrom; fields already set are kept unless the input
    // overwrites them, so this merges rather than replaces.
    input.ReadRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
    uint tag;
    // ReadTag returns 0 at the end of the input or of the current nested message's limit, which
    // ends the loop.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        // Unrecognised tags, including a known field number arriving with a different wire type,
        // are stored in the unknown-field set rather than rejected.
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
          break;
        case 13: {
          // A repeated scalar in the input overwrites the earlier value, so the last one wins.
          FlagBits = input.ReadSFixed32();
          break;
        }
        case 16: {
          Sorted = input.ReadBool();
          break;
        }
        case 26: {
          SortAttribute = input.ReadString();
          break;
        }
        case 37: {
          SortDirection = input.ReadSFixed32();
          break;
        }
        case 42: {
          // If the sub-message appears more than once, later occurrences merge into the instance
          // made by the first.
          if (userInfo_ == null) {
            UserInfo = new global::com.so.tyrConnector.TyrUserDataInfo();
          }
          input.ReadMessage(UserInfo);
          break;
        }
        case 50: {
          if (documentInfo_ == null) {
            DocumentInfo = new global::com.so.tyrConnector.TyrDocumentInfo();
          }
          input.ReadMessage(DocumentInfo);
          break;
        }
      }
    }
  }
}

/// <summary>
///* The Form Field request message to trail the smart action on the document.
/// </summary>
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
public sealed partial class TyrFormFieldDataRequest : pb::IMessage<TyrFormFieldDataRequest>, pb::IBufferMessage {
  /// <summary>
  /// Same shared-parser pattern as the document request; each parse starts from a fresh empty
  /// instance.
  /// </summary>
  private static readonly pb::MessageParser<TyrFormFieldDataRequest> _parser = new pb::MessageParser<TyrFormFieldDataRequest>(() => new TyrFormFieldDataRequest());
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<TyrFormFieldDataRequest> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Entry at index 6 of TyrConnectorReflection's message list.
    get { return global::com.so.tyrConnector.TyrConnectorReflection.Descriptor.MessageTypes[6]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public TyrFormFieldDataRequest() {
    OnConstruction();
  }

  partial void OnConstruction();

  /// <summary>
  /// Deep copy: the two ids are copied and the user and field sub-messages cloned when present, so
  /// the copy can change without touching this instance.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public TyrFormFieldDataRequest(TyrFormFieldDataRequest other) : this() {
    documentId_ = other.documentId_;
    formFieldId_ = other.formFieldId_;
    userInfo_ = other.userInfo_ != null ? other.userInfo_.Clone() : null;
    fieldInfo_ = other.fieldInfo_ != null ? other.fieldInfo_.Clone() : null;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public TyrFormFieldDataRequest Clone() {
    return new TyrFormFieldDataRequest(this);
  }

  /// <summary>Field number for the "document_id" field.</summary>
  public const int DocumentIdFieldNumber = 1;
  /// <summary>
  /// Zero counts as unset, so a document id of 0 is never sent, and a reader sees it the same as a
  /// missing id.
  /// </summary>
  private int documentId_;
  /// <summary>
  ///* Document id to identify the document.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int DocumentId {
    get { return documentId_; }
    set {
      documentId_ = value;
    }
  }

  /// <summary>Field number for the "form_field_id" field.</summary>
  public const int FormFieldIdFieldNumber = 2;
  /// <summary>
  /// Sent as sfixed32 under tag 21 (field 2, wire type 5), always four bytes when nonzero.
  /// </summary>
  private int formFieldId_;
  /// <summary>
  ///* The form field Id to identify the form field for performing the Smart action with it.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int FormFieldId {
    get { return formFieldId_; }
    set {
      formFieldId_ = value;
    }
  }

  /// <summary>Field number for the "user_info" field.</summary>
  public const int UserInfoFieldNumber = 3;
  private global::com.so.tyrConnector.TyrUserDataInfo userInfo_;
  /// <summary>
  ///* Describes all the user info, including user id, email, verfication etc.
  ///Refer tyrUserInfo message for more information
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::com.so.tyrConnector.TyrUserDataInfo UserInfo {
    get { return userInfo_; }
    set {
      userInfo_ = value;
    }
  }

  /// <summary>Field number for the "field_info" field.</summary>
  public const int FieldInfoFieldNumber = 4;
  /// <summary>
  /// Null means absent; the setter stores whatever reference it receives.
  /// </summary>
  private global::com.so.tyrConnector.TyrDocumentFieldInfo fieldInfo_;
  /// <summary>
  ///* To describes all the field info required for the smart action.
  ///Refer tyrDocumentFieldInfo message for more information.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::com.so.tyrConnector.TyrDocumentFieldInfo FieldInfo {
    get { return fieldInfo_; }
    set {
      fieldInfo_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as TyrFormFieldDataRequest);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(TyrFormFieldDataRequest other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Ids are compared as integers and sub-messages through object.Equals, so a null on either
    // side is handled.
    if (DocumentId != other.DocumentId) return false;
    if (FormFieldId != other.FormFieldId) return false;
    if (!object.Equals(UserInfo, other.UserInfo)) return false;
    if (!object.Equals(FieldInfo, other.FieldInfo)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // XOR of the non-default field hashes, seeded with 1, over the same fields Equals compares.
    int hash = 1;
    if (DocumentId != 0) hash ^= DocumentId.GetHashCode();
    if (FormFieldId != 0) hash ^= FormFieldId.GetHashCode();
    if (userInfo_ != null) hash ^= UserInfo.GetHashCode();
    if (fieldInfo_ != null) hash ^= FieldInfo.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    output.WriteRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
    // Written in field order 1 to 4: tags 13 and 21 carry fixed32 ids, and 26 and 34 carry
    // length-delimited sub-messages.
    if (DocumentId != 0) {
      output.WriteRawTag(13);
      output.WriteSFixed32(DocumentId);
    }
    if (FormFieldId != 0) {
      output.WriteRawTag(21);
      output.WriteSFixed32(FormFieldId);
    }
    if (userInfo_ != null) {
      output.WriteRawTag(26);
      output.WriteMessage(UserInfo);
    }
    if (fieldInfo_ != null) {
      output.WriteRawTag(34);
      output.WriteMessage(FieldInfo);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(ref output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    // Each fixed32 id costs 5 bytes, so with both ids set and no sub-messages the result is 10;
    // each sub-message adds one tag byte plus its length-prefixed size.
    int size = 0;
    if (DocumentId != 0) {
      size += 1 + 4;
    }
    if (FormFieldId != 0) {
      size += 1 + 4;
    }
    if (userInfo_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(UserInfo);
    }
    if (fieldInfo_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(FieldInfo);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(TyrFormFieldDataRequest other) {
    if (other == null) {
      return;
    }
    // Nonzero ids overwrite; zero ids in other are ignored.
    if (other.DocumentId != 0) {
      DocumentId = other.DocumentId;
    }
    if (other.FormFieldId != 0) {
      FormFieldId = other.FormFieldId;
    }
    if (other.userInfo_ != null) {
      if (userInfo_ == null) {
        UserInfo = new global::com.so.tyrConnector.TyrUserDataInfo();
      }
      UserInfo.MergeFrom(other.UserInfo);
    }
    // FieldInfo merges into the existing instance, or into a new empty one, instead of being
    // replaced.
    if (other.fieldInfo_ != null) {
      if (fieldInfo_ == null) {
        FieldInfo = new global::com.so.tyrConnector.TyrDocumentFieldInfo();
      }
      FieldInfo.MergeFrom(other.FieldInfo);
    }
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    input.ReadRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
    uint tag;
    // Loops until ReadTag returns 0; each known tag matches one field's number and wire type.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
          break;
        case 13: {
          // Later occurrences of the same scalar tag overwrite earlier ones.
          DocumentId = input.ReadSFixed32();
          break;
        }
        case 21: {
          FormFieldId = input.ReadSFixed32();
          break;
        }
        case 26: {
          if (userInfo_ == null) {
            UserInfo = new global::com.so.tyrConnector.TyrUserDataInfo();
          }
          input.ReadMessage(UserInfo);
          break;
        }
        // Sub-message tags merge into the current instance, creating it on first sight.
        case 34: {
          if (fieldInfo_ == null) {
            FieldInfo = new global::com.so.tyrConnector.TyrDocumentFieldInfo();
          }
          input.ReadMessage(FieldInfo);
          break;
        }
      }
    }
  }
}

/// <summary>
///* The Sig Field request message to trail the smart action on the document.
/// </summary>
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
public sealed partial class TyrSignatureDataRequest : pb::IMessage<TyrSignatureDataRequest>, pb::IBufferMessage {
  /// <summary>
  /// Shared parser for the signature request, whose layout matches the form-field request except
  /// that field 2 is SignatureId and field 4 is a TyrDocumentSigFieldInfo.
  /// </summary>
  private static readonly pb::MessageParser<TyrSignatureDataRequest> _parser = new pb::MessageParser<TyrSignatureDataRequest>(() => new TyrSignatureDataRequest());
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<TyrSignatureDataRequest> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Entry at index 7 of TyrConnectorReflection's message list.
    get { return global::com.so.tyrConnector.TyrConnectorReflection.Descriptor.MessageTypes[7]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public TyrSignatureDataRequest() {
    OnConstruction();
  }

  partial void OnConstruction();

  /// <summary>
  /// Copies both ids and clones each present sub-message and the unknown-field set.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public TyrSignatureDataRequest(TyrSignatureDataRequest other) : this() {
    documentId_ = other.documentId_;
    signatureId_ = other.signatureId_;
    userInfo_ = other.userInfo_ != null ? other.userInfo_.Clone() : null;
    fieldInfo_ = other.fieldInfo_ != null ? other.fieldInfo_.Clone() : null;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public TyrSignatureDataRequest Clone() {
    return new TyrSignatureDataRequest(this);
  }

  /// <summary>Field number for the "document_id" field.</summary>
  public const int DocumentIdFieldNumber = 1;
  private int documentId_;
  /// <summary>
  ///* Document id to identify the document.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int DocumentId {
    get { return documentId_; }
    set {
      documentId_ = value;
    }
  }

  /// <summary>Field number for the "signature_id" field.</summary>
  public const int SignatureIdFieldNumber = 2;
  /// <summary>
  /// Field 2, sfixed32 under tag 21; zero is treated as unset and omitted from output.
  /// </summary>
  private int signatureId_;
  /// <summary>
  ///* The signature Id to identify the signature for performing the smart action with it.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int SignatureId {
    get { return signatureId_; }
    set {
      signatureId_ = value;
    }
  }

  /// <summary>Field number for the "user_info" field.</summary>
  public const int UserInfoFieldNumber = 3;
  private global::com.so.tyrConnector.TyrUserDataInfo userInfo_;
  /// <summary>
  ///* Describes all the user info, including user id, email, verfication etc.
  ///Refer tyrUserInfo message for more information
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::com.so.tyrConnector.TyrUserDataInfo UserInfo {
    get { return userInfo_; }
    set {
      userInfo_ = value;
    }
  }

  /// <summary>Field number for the "field_info" field.</summary>
  public const int FieldInfoFieldNumber = 4;
  /// <summary>
  /// Holds the signature-field variant of field info; null means absent.
  /// </summary>
  private global::com.so.tyrConnector.TyrDocumentSigFieldInfo fieldInfo_;
  /// <summary>
  ///* To describes all the field info required for the smart action.
  ///Refer tyrDocumentFieldInfo message for more information.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::com.so.tyrConnector.TyrDocumentSigFieldInfo FieldInfo {
    get { return fieldInfo_; }
    set {
      fieldInfo_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as TyrSignatureDataRequest);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(TyrSignatureDataRequest other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Compares each field in turn and returns false at the first difference; unknown fields are
    // compared last.
    if (DocumentId != other.DocumentId) return false;
    if (SignatureId != other.SignatureId) return false;
    if (!object.Equals(UserInfo, other.UserInfo)) return false;
    if (!object.Equals(FieldInfo, other.FieldInfo)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // Seeded with 1 and XORed with the hash of each non-default field; equal messages give equal
    // hashes, though distinct ones may collide.
    int hash = 1;
    if (DocumentId != 0) hash ^= DocumentId.GetHashCode();
    if (SignatureId != 0) hash ^= SignatureId.GetHashCode();
    if (userInfo_ != null) hash ^= UserInfo.GetHashCode();
    if (fieldInfo_ != null) hash ^= FieldInfo.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    output.WriteRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
    // Same wire layout as the form-field request: fixed32 ids under tags 13 and 21, sub-messages
    // under 26 and 34, then unknown fields.
    if (DocumentId != 0) {
      output.WriteRawTag(13);
      output.WriteSFixed32(DocumentId);
    }
    if (SignatureId != 0) {
      output.WriteRawTag(21);
      output.WriteSFixed32(SignatureId);
    }
    if (userInfo_ != null) {
      output.WriteRawTag(26);
      output.WriteMessage(UserInfo);
    }
    if (fieldInfo_ != null) {
      output.WriteRawTag(34);
      output.WriteMessage(FieldInfo);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(ref output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    // Each condition here matches one in InternalWriteTo, so the computed size equals the bytes
    // written.
    int size = 0;
    if (DocumentId != 0) {
      size += 1 + 4;
    }
    if (SignatureId != 0) {
      size += 1 + 4;
    }
    if (userInfo_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(UserInfo);
    }
    if (fieldInfo_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(FieldInfo);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(TyrSignatureDataRequest other) {
    // Null input leaves this message unchanged.
    if (other == null) {
      return;
    }
    if (other.DocumentId != 0) {
      DocumentId = other.DocumentId;
    }
    if (other.SignatureId != 0) {
      SignatureId = other.SignatureId;
    }
    // Sub-messages merge recursively; a present but empty one in other still creates an empty
    // instance here, so the field becomes present.
    if (other.userInfo_ != null) {
      if (userInfo_ == null) {
        UserInfo = new global::com.so.tyrConnector.TyrUserDataInfo();
      }
      UserInfo.MergeFrom(other.UserInfo);
    }
    if (other.fieldInfo_ != null) {
      if (fieldInfo_ == null) {
        FieldInfo = new global::com.so.tyrConnector.TyrDocumentSigFieldInfo();
      }
      FieldInfo.MergeFrom(other.FieldInfo);
    }
    // Unknown fields of both messages are combined.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    // Parses from a stream into this instance, merging with any values already set.
    input.ReadRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
    uint tag;
    // Reads tag after tag until 0; unknown tags are preserved through the default branch.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
          break;
        case 13: {
          DocumentId = input.ReadSFixed32();
          break;
        }
        case 21: {
          SignatureId = input.ReadSFixed32();
          break;
        }
        case 26: {
          if (userInfo_ == null) {
            UserInfo = new global::com.so.tyrConnector.TyrUserDataInfo();
          }
          input.ReadMessage(UserInfo);
          break;
        }
        case 34: {
          // The first occurrence creates the FieldInfo instance, and later ones merge into it.
          if (fieldInfo_ == null) {
            FieldInfo = new global::com.so.tyrConnector.TyrDocumentSigFieldInfo();
          }
          input.ReadMessage(FieldInfo);
          break;
        }
      }
    }
  }
}

#endregion

}

#endregion Designer generated code
