/*
 * Holds one record of 31 scalar fields (16 strings, 14 ints and one bool) and converts it to and
 * from the protocol buffers binary format through the Google.Protobuf runtime. Writing goes from
 * WriteTo through CodedOutputStream.WriteRawMessage into InternalWriteTo. CalculateSize must
 * report exactly the bytes InternalWriteTo emits, so the two must always be changed together.
 * Reading goes from Parser or MergeFrom(CodedInputStream) through ReadRawMessage into
 * InternalMergeFrom, which assigns through the public setters and keeps unrecognized tags in
 * _unknownFields. Every field follows proto3 defaults: an empty string, zero or false counts as
 * unset and is skipped by writing, sizing, hashing and merging.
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
/// Message type for one record. The debugger display shows the ToString() JSON text without
/// surrounding quotes, so inspecting an instance shows its non-default fields.
/// </summary>
[global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
public sealed class TyrDocumentInfo : pb::IMessage<TyrDocumentInfo>
    , pb::IBufferMessage
{
  /// <summary>
  /// The factory lambda hands every parse a fresh, empty instance, so two results from Parser never
  /// share field values or unknown-field state.
  /// </summary>
  private static readonly pb::MessageParser<TyrDocumentInfo> _parser = new pb::MessageParser<TyrDocumentInfo>(() => new TyrDocumentInfo());

  /// <summary>
  /// Stays null until InternalMergeFrom meets a tag its switch does not list, or until a copy or
  /// merge brings a non-null set from another instance. While non-null it is written after the
  /// known fields, added into CalculateSize, compared in Equals and mixed into GetHashCode, so
  /// unrecognized data survives a read-then-write round trip.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  /// <summary>
  /// Shared entry point for parsing; each call builds its result through the factory in _parser and
  /// then fills it by way of InternalMergeFrom.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<TyrDocumentInfo> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Looks up this message's descriptor by position in the message list of
    // TyrConnectorReflection.Descriptor, so index 9 must keep matching where this message sits in
    // that list.
    get { return global::com.so.tyrConnector.TyrConnectorReflection.Descriptor.MessageTypes[9]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public TyrDocumentInfo() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public TyrDocumentInfo(TyrDocumentInfo other) : this() {
    documentIsoId_ = other.documentIsoId_;
    documentId_ = other.documentId_;
    signatureRequestId_ = other.signatureRequestId_;
    created_ = other.created_;
    pages_ = other.pages_;
    resolution_ = other.resolution_;
    hash_ = other.hash_;
    name_ = other.name_;
    due_ = other.due_;
    statusId_ = other.statusId_;
    status_ = other.status_;
    template_ = other.template_;
    otherSignaturesNeeded_ = other.otherSignaturesNeeded_;
    signers_ = other.signers_;
    lastUpdate_ = other.lastUpdate_;
    externalId_ = other.externalId_;
    allowAddPhotoAttachment_ = other.allowAddPhotoAttachment_;
    allowAddPhotoSignature_ = other.allowAddPhotoSignature_;
    allowSingleSignature_ = other.allowSingleSignature_;
    tapToSignOnly_ = other.tapToSignOnly_;
    sortOrder_ = other.sortOrder_;
    synced_ = other.synced_;
    isFormfieldDoc_ = other.isFormfieldDoc_;
    deletionDate_ = other.deletionDate_;
    activeFrom_ = other.activeFrom_;
    activeUntil_ = other.activeUntil_;
    pdfDocument_ = other.pdfDocument_;
    pdfDocRealPath_ = other.pdfDocRealPath_;
    userName_ = other.userName_;
    errorCode_ = other.errorCode_;
    errorMessage_ = other.errorMessage_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public TyrDocumentInfo Clone() {
    // Returns an independent copy via the copy constructor; setting fields on the clone leaves
    // this instance unchanged.
    return new TyrDocumentInfo(this);
  }

  /// <summary>Field number for the "documentIsoId" field.</summary>
  public const int DocumentIsoIdFieldNumber = 1;
  /// <summary>
  /// String fields start as "" instead of null, and the setters keep it that way. This is what lets
  /// GetHashCode, InternalWriteTo, CalculateSize and MergeFrom test .Length directly without any
  /// null checks.
  /// </summary>
  private string documentIsoId_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string DocumentIsoId {
    get { return documentIsoId_; }
    set {
      // CheckNotNull throws ArgumentNullException on null, so callers clear a string field by
      // assigning "" instead. The same rule holds for every string setter below.
      documentIsoId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "documentId" field.</summary>
  public const int DocumentIdFieldNumber = 2;
  /// <summary>
  /// Int fields start at 0, which doubles as the unset value: a field set to 0 is left out of the
  /// output, and a reader sees it as 0 again.
  /// </summary>
  private int documentId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int DocumentId {
    get { return documentId_; }
    set {
      // The value is encoded as sfixed32, so any int, negative or positive, costs exactly 4
      // payload bytes on the wire with no varint shrinking.
      documentId_ = value;
    }
  }

  /// <summary>Field number for the "signatureRequestId" field.</summary>
  public const int SignatureRequestIdFieldNumber = 3;
  private int signatureRequestId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int SignatureRequestId {
    get { return signatureRequestId_; }
    set {
      signatureRequestId_ = value;
    }
  }

  /// <summary>Field number for the "created" field.</summary>
  public const int CreatedFieldNumber = 4;
  private string created_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string Created {
    get { return created_; }
    set {
      created_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "pages" field.</summary>
  public const int PagesFieldNumber = 5;
  private int pages_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Pages {
    get { return pages_; }
    set {
      pages_ = value;
    }
  }

  /// <summary>Field number for the "resolution" field.</summary>
  public const int ResolutionFieldNumber = 6;
  private int resolution_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Resolution {
    get { return resolution_; }
    set {
      resolution_ = value;
    }
  }

  /// <summary>Field number for the "hash" field.</summary>
  public const int HashFieldNumber = 7;
  private string hash_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string Hash {
    get { return hash_; }
    set {
      hash_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "name" field.</summary>
  public const int NameFieldNumber = 8;
  private string name_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string Name {
    get { return name_; }
    set {
      name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "due" field.</summary>
  public const int DueFieldNumber = 9;
  private string due_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string Due {
    get { return due_; }
    set {
      due_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "statusId" field.</summary>
  public const int StatusIdFieldNumber = 10;
  private int statusId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int StatusId {
    get { return statusId_; }
    set {
      statusId_ = value;
    }
  }

  /// <summary>Field number for the "status" field.</summary>
  public const int StatusFieldNumber = 11;
  private string status_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string Status {
    get { return status_; }
    set {
      status_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "template" field.</summary>
  public const int TemplateFieldNumber = 12;
  private int template_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Template {
    get { return template_; }
    set {
      template_ = value;
    }
  }

  /// <summary>Field number for the "otherSignaturesNeeded" field.</summary>
  public const int OtherSignaturesNeededFieldNumber = 13;
  private int otherSignaturesNeeded_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int OtherSignaturesNeeded {
    get { return otherSignaturesNeeded_; }
    set {
      otherSignaturesNeeded_ = value;
    }
  }

  /// <summary>Field number for the "signers" field.</summary>
  public const int SignersFieldNumber = 14;
  private string signers_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string Signers {
    get { return signers_; }
    set {
      signers_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "lastUpdate" field.</summary>
  public const int LastUpdateFieldNumber = 15;
  private string lastUpdate_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string LastUpdate {
    get { return lastUpdate_; }
    set {
      lastUpdate_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "externalId" field.</summary>
  public const int ExternalIdFieldNumber = 16;
  private string externalId_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string ExternalId {
    get { return externalId_; }
    set {
      externalId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "allowAddPhotoAttachment" field.</summary>
  public const int AllowAddPhotoAttachmentFieldNumber = 17;
  /// <summary>
  /// Kept as an int rather than a bool. It is written, read and merged without any range check, so
  /// any nonzero value passes through unchanged.
  /// </summary>
  private int allowAddPhotoAttachment_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int AllowAddPhotoAttachment {
    get { return allowAddPhotoAttachment_; }
    set {
      allowAddPhotoAttachment_ = value;
    }
  }

  /// <summary>Field number for the "allowAddPhotoSignature" field.</summary>
  public const int AllowAddPhotoSignatureFieldNumber = 18;
  private int allowAddPhotoSignature_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int AllowAddPhotoSignature {
    get { return allowAddPhotoSignature_; }
    set {
      allowAddPhotoSignature_ = value;
    }
  }

  /// <summary>Field number for the "allowSingleSignature" field.</summary>
  public const int AllowSingleSignatureFieldNumber = 19;
  private int allowSingleSignature_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int AllowSingleSignature {
    get { return allowSingleSignature_; }
    set {
      allowSingleSignature_ = value;
    }
  }

  /// <summary>Field number for the "tapToSignOnly" field.</summary>
  public const int TapToSignOnlyFieldNumber = 20;
  private int tapToSignOnly_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int TapToSignOnly {
    get { return tapToSignOnly_; }
    set {
      tapToSignOnly_ = value;
    }
  }

  /// <summary>Field number for the "sortOrder" field.</summary>
  public const int SortOrderFieldNumber = 21;
  private int sortOrder_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int SortOrder {
    get { return sortOrder_; }
    set {
      sortOrder_ = value;
    }
  }

  /// <summary>Field number for the "synced" field.</summary>
  public const int SyncedFieldNumber = 22;
  /// <summary>
  /// The only bool field. It is written as a one-byte varint after the tag bytes 176,1, and false
  /// is never written at all.
  /// </summary>
  private bool synced_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Synced {
    get { return synced_; }
    set {
      synced_ = value;
    }
  }

  /// <summary>Field number for the "isFormfieldDoc" field.</summary>
  public const int IsFormfieldDocFieldNumber = 23;
  private int isFormfieldDoc_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int IsFormfieldDoc {
    get { return isFormfieldDoc_; }
    set {
      isFormfieldDoc_ = value;
    }
  }

  /// <summary>Field number for the "deletionDate" field.</summary>
  public const int DeletionDateFieldNumber = 24;
  private string deletionDate_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string DeletionDate {
    get { return deletionDate_; }
    set {
      deletionDate_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "activeFrom" field.</summary>
  public const int ActiveFromFieldNumber = 25;
  private string activeFrom_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string ActiveFrom {
    get { return activeFrom_; }
    set {
      activeFrom_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "activeUntil" field.</summary>
  public const int ActiveUntilFieldNumber = 26;
  private string activeUntil_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string ActiveUntil {
    get { return activeUntil_; }
    set {
      activeUntil_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "pdfDocument" field.</summary>
  public const int PdfDocumentFieldNumber = 27;
  private string pdfDocument_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string PdfDocument {
    get { return pdfDocument_; }
    set {
      pdfDocument_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "pdfDocRealPath" field.</summary>
  public const int PdfDocRealPathFieldNumber = 28;
  private string pdfDocRealPath_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string PdfDocRealPath {
    get { return pdfDocRealPath_; }
    set {
      pdfDocRealPath_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "userName" field.</summary>
  public const int UserNameFieldNumber = 29;
  private string userName_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string UserName {
    get { return userName_; }
    set {
      userName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "errorCode" field.</summary>
  public const int ErrorCodeFieldNumber = 30;
  private int errorCode_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int ErrorCode {
    get { return errorCode_; }
    set {
      errorCode_ = value;
    }
  }

  /// <summary>Field number for the "errorMessage" field.</summary>
  public const int ErrorMessageFieldNumber = 31;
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
    // The as cast turns null or an object of another type into null, and the typed overload then
    // returns false for it.
    return Equals(other as TyrDocumentInfo);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(TyrDocumentInfo other) {
    // A null argument never equals an instance. Comparing against the same reference returns true
    // at once and skips all the field comparisons below.
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Strings are compared with ==, which is ordinal and case-sensitive, so "A" and "a" make two
    // messages unequal.
    if (DocumentIsoId != other.DocumentIsoId) return false;
    if (DocumentId != other.DocumentId) return false;
    if (SignatureRequestId != other.SignatureRequestId) return false;
    if (Created != other.Created) return false;
    if (Pages != other.Pages) return false;
    if (Resolution != other.Resolution) return false;
    if (Hash != other.Hash) return false;
    if (Name != other.Name) return false;
    if (Due != other.Due) return false;
    if (StatusId != other.StatusId) return false;
    if (Status != other.Status) return false;
    if (Template != other.Template) return false;
    if (OtherSignaturesNeeded != other.OtherSignaturesNeeded) return false;
    if (Signers != other.Signers) return false;
    if (LastUpdate != other.LastUpdate) return false;
    if (ExternalId != other.ExternalId) return false;
    if (AllowAddPhotoAttachment != other.AllowAddPhotoAttachment) return false;
    if (AllowAddPhotoSignature != other.AllowAddPhotoSignature) return false;
    if (AllowSingleSignature != other.AllowSingleSignature) return false;
    if (TapToSignOnly != other.TapToSignOnly) return false;
    if (SortOrder != other.SortOrder) return false;
    if (Synced != other.Synced) return false;
    if (IsFormfieldDoc != other.IsFormfieldDoc) return false;
    if (DeletionDate != other.DeletionDate) return false;
    if (ActiveFrom != other.ActiveFrom) return false;
    if (ActiveUntil != other.ActiveUntil) return false;
    if (PdfDocument != other.PdfDocument) return false;
    if (PdfDocRealPath != other.PdfDocRealPath) return false;
    if (UserName != other.UserName) return false;
    if (ErrorCode != other.ErrorCode) return false;
    if (ErrorMessage != other.ErrorMessage) return false;
    // Unknown fields take part in equality: two messages with identical known fields but different
    // unrecognized data compare unequal, and null equals only null here.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // Starts at 1 and XORs in the hash of each field that is not at its default. Default-valued
    // fields are skipped, which matches their being omitted on the wire. Because XOR ignores
    // order, equal values can cancel out: with only DocumentId = 5 and Pages = 5 set, the result
    // is 1 ^ 5 ^ 5 = 1, the same as an empty message.
    int hash = 1;
    // String.GetHashCode is randomized per process on .NET Core, so these hash values must not be
    // stored or compared across runs.
    if (DocumentIsoId.Length != 0) hash ^= DocumentIsoId.GetHashCode();
    if (DocumentId != 0) hash ^= DocumentId.GetHashCode();
    if (SignatureRequestId != 0) hash ^= SignatureRequestId.GetHashCode();
    if (Created.Length != 0) hash ^= Created.GetHashCode();
    if (Pages != 0) hash ^= Pages.GetHashCode();
    if (Resolution != 0) hash ^= Resolution.GetHashCode();
    if (Hash.Length != 0) hash ^= Hash.GetHashCode();
    if (Name.Length != 0) hash ^= Name.GetHashCode();
    if (Due.Length != 0) hash ^= Due.GetHashCode();
    if (StatusId != 0) hash ^= StatusId.GetHashCode();
    if (Status.Length != 0) hash ^= Status.GetHashCode();
    if (Template != 0) hash ^= Template.GetHashCode();
    if (OtherSignaturesNeeded != 0) hash ^= OtherSignaturesNeeded.GetHashCode();
    if (Signers.Length != 0) hash ^= Signers.GetHashCode();
    if (LastUpdate.Length != 0) hash ^= LastUpdate.GetHashCode();
    if (ExternalId.Length != 0) hash ^= ExternalId.GetHashCode();
    if (AllowAddPhotoAttachment != 0) hash ^= AllowAddPhotoAttachment.GetHashCode();
    if (AllowAddPhotoSignature != 0) hash ^= AllowAddPhotoSignature.GetHashCode();
    if (AllowSingleSignature != 0) hash ^= AllowSingleSignature.GetHashCode();
    if (TapToSignOnly != 0) hash ^= TapToSignOnly.GetHashCode();
    if (SortOrder != 0) hash ^= SortOrder.GetHashCode();
    // Only a true value reaches this XOR; false contributes nothing, just like a zero int or an
    // empty string.
    if (Synced != false) hash ^= Synced.GetHashCode();
    if (IsFormfieldDoc != 0) hash ^= IsFormfieldDoc.GetHashCode();
    if (DeletionDate.Length != 0) hash ^= DeletionDate.GetHashCode();
    if (ActiveFrom.Length != 0) hash ^= ActiveFrom.GetHashCode();
    if (ActiveUntil.Length != 0) hash ^= ActiveUntil.GetHashCode();
    if (PdfDocument.Length != 0) hash ^= PdfDocument.GetHashCode();
    if (PdfDocRealPath.Length != 0) hash ^= PdfDocRealPath.GetHashCode();
    if (UserName.Length != 0) hash ^= UserName.GetHashCode();
    if (ErrorCode != 0) hash ^= ErrorCode.GetHashCode();
    if (ErrorMessage.Length != 0) hash ^= ErrorMessage.GetHashCode();
    if (_unknownFields != null) {
      // Equal messages also have equal unknown-field sets, so hashing the set here keeps
      // GetHashCode consistent with Equals.
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    // Produces JSON text for diagnostics through JsonFormatter; this is what the debugger display
    // and logging show, not the binary form.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    // WriteRawMessage takes the IBufferMessage path and calls InternalWriteTo below with a
    // WriteContext around the stream.
    output.WriteRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
    // Emits fields in ascending field-number order, each one only when it is not at its default.
    // Each raw tag is (field number << 3) | wire type. For example, DocumentIsoId is field 1 with
    // wire type 2 (length-delimited), giving 1 * 8 + 2 = 10.
    if (DocumentIsoId.Length != 0) {
      output.WriteRawTag(10);
      output.WriteString(DocumentIsoId);
    }
    if (DocumentId != 0) {
      // Tag 21 is field 2 with wire type 5, the fixed 32-bit type: 2 * 8 + 5 = 21. WriteSFixed32
      // then writes four little-endian bytes.
      output.WriteRawTag(21);
      output.WriteSFixed32(DocumentId);
    }
    if (SignatureRequestId != 0) {
      output.WriteRawTag(29);
      output.WriteSFixed32(SignatureRequestId);
    }
    if (Created.Length != 0) {
      output.WriteRawTag(34);
      output.WriteString(Created);
    }
    if (Pages != 0) {
      output.WriteRawTag(45);
      output.WriteSFixed32(Pages);
    }
    if (Resolution != 0) {
      output.WriteRawTag(53);
      output.WriteSFixed32(Resolution);
    }
    if (Hash.Length != 0) {
      output.WriteRawTag(58);
      output.WriteString(Hash);
    }
    if (Name.Length != 0) {
      output.WriteRawTag(66);
      output.WriteString(Name);
    }
    if (Due.Length != 0) {
      output.WriteRawTag(74);
      output.WriteString(Due);
    }
    if (StatusId != 0) {
      output.WriteRawTag(85);
      output.WriteSFixed32(StatusId);
    }
    if (Status.Length != 0) {
      output.WriteRawTag(90);
      output.WriteString(Status);
    }
    if (Template != 0) {
      output.WriteRawTag(101);
      output.WriteSFixed32(Template);
    }
    if (OtherSignaturesNeeded != 0) {
      output.WriteRawTag(109);
      output.WriteSFixed32(OtherSignaturesNeeded);
    }
    if (Signers.Length != 0) {
      output.WriteRawTag(114);
      output.WriteString(Signers);
    }
    if (LastUpdate.Length != 0) {
      output.WriteRawTag(122);
      output.WriteString(LastUpdate);
    }
    if (ExternalId.Length != 0) {
      // From field 16 onward the tag value exceeds 127, so its varint takes two bytes. 16 * 8 + 2
      // = 130, sent as 130 (low seven bits 2 plus the continuation bit) followed by 1 (130 >> 7).
      output.WriteRawTag(130, 1);
      output.WriteString(ExternalId);
    }
    if (AllowAddPhotoAttachment != 0) {
      output.WriteRawTag(141, 1);
      output.WriteSFixed32(AllowAddPhotoAttachment);
    }
    if (AllowAddPhotoSignature != 0) {
      output.WriteRawTag(149, 1);
      output.WriteSFixed32(AllowAddPhotoSignature);
    }
    if (AllowSingleSignature != 0) {
      output.WriteRawTag(157, 1);
      output.WriteSFixed32(AllowSingleSignature);
    }
    if (TapToSignOnly != 0) {
      output.WriteRawTag(165, 1);
      output.WriteSFixed32(TapToSignOnly);
    }
    if (SortOrder != 0) {
      output.WriteRawTag(173, 1);
      output.WriteSFixed32(SortOrder);
    }
    if (Synced != false) {
      // Field 22 uses wire type 0 (varint): 22 * 8 = 176, which encodes as 176,1. WriteBool emits
      // a single byte with the value 1.
      output.WriteRawTag(176, 1);
      output.WriteBool(Synced);
    }
    if (IsFormfieldDoc != 0) {
      output.WriteRawTag(189, 1);
      output.WriteSFixed32(IsFormfieldDoc);
    }
    if (DeletionDate.Length != 0) {
      output.WriteRawTag(194, 1);
      output.WriteString(DeletionDate);
    }
    if (ActiveFrom.Length != 0) {
      output.WriteRawTag(202, 1);
      output.WriteString(ActiveFrom);
    }
    if (ActiveUntil.Length != 0) {
      output.WriteRawTag(210, 1);
      output.WriteString(ActiveUntil);
    }
    if (PdfDocument.Length != 0) {
      output.WriteRawTag(218, 1);
      output.WriteString(PdfDocument);
    }
    if (PdfDocRealPath.Length != 0) {
      output.WriteRawTag(226, 1);
      output.WriteString(PdfDocRealPath);
    }
    if (UserName.Length != 0) {
      output.WriteRawTag(234, 1);
      output.WriteString(UserName);
    }
    if (ErrorCode != 0) {
      output.WriteRawTag(245, 1);
      // Field 30 with wire type 5: 30 * 8 + 5 = 245, encoded as 245,1.
      output.WriteSFixed32(ErrorCode);
    }
    if (ErrorMessage.Length != 0) {
      output.WriteRawTag(250, 1);
      // Field 31 with wire type 2: 31 * 8 + 2 = 250, encoded as 250,1. This is the last known
      // field before the unknown ones.
      output.WriteString(ErrorMessage);
    }
    if (_unknownFields != null) {
      // Unknown fields always go out after every known field, whatever position they had in the
      // input they were read from.
      _unknownFields.WriteTo(ref output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    // Mirrors InternalWriteTo branch for branch, adding tag bytes plus payload bytes for each
    // field that is written. For example, with only Name = "abc" set, the size is 1 tag byte +
    // ComputeStringSize("abc"), which is 1 length byte + 3 UTF-8 bytes, so 5 in total.
    int size = 0;
    if (DocumentIsoId.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(DocumentIsoId);
    }
    if (DocumentId != 0) {
      // 1 byte for a tag under 128, plus the fixed 4-byte sfixed32 payload, whatever the value.
      size += 1 + 4;
    }
    if (SignatureRequestId != 0) {
      size += 1 + 4;
    }
    if (Created.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Created);
    }
    if (Pages != 0) {
      size += 1 + 4;
    }
    if (Resolution != 0) {
      size += 1 + 4;
    }
    if (Hash.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Hash);
    }
    if (Name.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Name);
    }
    if (Due.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Due);
    }
    if (StatusId != 0) {
      size += 1 + 4;
    }
    if (Status.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Status);
    }
    if (Template != 0) {
      size += 1 + 4;
    }
    if (OtherSignaturesNeeded != 0) {
      size += 1 + 4;
    }
    if (Signers.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Signers);
    }
    if (LastUpdate.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(LastUpdate);
    }
    if (ExternalId.Length != 0) {
      // Fields 16 to 31 have tags of 128 or more, which take 2 varint bytes, so the overhead rises
      // from 1 to 2.
      size += 2 + pb::CodedOutputStream.ComputeStringSize(ExternalId);
    }
    if (AllowAddPhotoAttachment != 0) {
      size += 2 + 4;
    }
    if (AllowAddPhotoSignature != 0) {
      size += 2 + 4;
    }
    if (AllowSingleSignature != 0) {
      size += 2 + 4;
    }
    if (TapToSignOnly != 0) {
      size += 2 + 4;
    }
    if (SortOrder != 0) {
      size += 2 + 4;
    }
    if (Synced != false) {
      // 2 tag bytes plus 1 byte for the true value.
      size += 2 + 1;
    }
    if (IsFormfieldDoc != 0) {
      size += 2 + 4;
    }
    if (DeletionDate.Length != 0) {
      size += 2 + pb::CodedOutputStream.ComputeStringSize(DeletionDate);
    }
    if (ActiveFrom.Length != 0) {
      size += 2 + pb::CodedOutputStream.ComputeStringSize(ActiveFrom);
    }
    if (ActiveUntil.Length != 0) {
      size += 2 + pb::CodedOutputStream.ComputeStringSize(ActiveUntil);
    }
    if (PdfDocument.Length != 0) {
      size += 2 + pb::CodedOutputStream.ComputeStringSize(PdfDocument);
    }
    if (PdfDocRealPath.Length != 0) {
      size += 2 + pb::CodedOutputStream.ComputeStringSize(PdfDocRealPath);
    }
    if (UserName.Length != 0) {
      size += 2 + pb::CodedOutputStream.ComputeStringSize(UserName);
    }
    if (ErrorCode != 0) {
      size += 2 + 4;
    }
    if (ErrorMessage.Length != 0) {
      size += 2 + pb::CodedOutputStream.ComputeStringSize(ErrorMessage);
    }
    if (_unknownFields != null) {
      // Adds the exact encoded length of the preserved unknown fields, which InternalWriteTo
      // appends at the end.
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(TyrDocumentInfo other) {
    // Merging from null is a no-op, not an error.
    if (other == null) {
      return;
    }
    // Copies only fields that are not at their default on the source. Merging therefore cannot
    // clear a value: if this instance has Pages = 3 and the source has Pages = 0, Pages stays 3.
    // Every non-default source value replaces the current one.
    if (other.DocumentIsoId.Length != 0) {
      DocumentIsoId = other.DocumentIsoId;
    }
    if (other.DocumentId != 0) {
      DocumentId = other.DocumentId;
    }
    if (other.SignatureRequestId != 0) {
      SignatureRequestId = other.SignatureRequestId;
    }
    if (other.Created.Length != 0) {
      Created = other.Created;
    }
    if (other.Pages != 0) {
      Pages = other.Pages;
    }
    if (other.Resolution != 0) {
      Resolution = other.Resolution;
    }
    if (other.Hash.Length != 0) {
      Hash = other.Hash;
    }
    if (other.Name.Length != 0) {
      Name = other.Name;
    }
    if (other.Due.Length != 0) {
      Due = other.Due;
    }
    if (other.StatusId != 0) {
      StatusId = other.StatusId;
    }
    if (other.Status.Length != 0) {
      Status = other.Status;
    }
    if (other.Template != 0) {
      Template = other.Template;
    }
    if (other.OtherSignaturesNeeded != 0) {
      OtherSignaturesNeeded = other.OtherSignaturesNeeded;
    }
    if (other.Signers.Length != 0) {
      Signers = other.Signers;
    }
    if (other.LastUpdate.Length != 0) {
      LastUpdate = other.LastUpdate;
    }
    if (other.ExternalId.Length != 0) {
      ExternalId = other.ExternalId;
    }
    if (other.AllowAddPhotoAttachment != 0) {
      AllowAddPhotoAttachment = other.AllowAddPhotoAttachment;
    }
    if (other.AllowAddPhotoSignature != 0) {
      AllowAddPhotoSignature = other.AllowAddPhotoSignature;
    }
    if (other.AllowSingleSignature != 0) {
      AllowSingleSignature = other.AllowSingleSignature;
    }
    if (other.TapToSignOnly != 0) {
      TapToSignOnly = other.TapToSignOnly;
    }
    if (other.SortOrder != 0) {
      SortOrder = other.SortOrder;
    }
    if (other.Synced != false) {
      Synced = other.Synced;
    }
    if (other.IsFormfieldDoc != 0) {
      IsFormfieldDoc = other.IsFormfieldDoc;
    }
    if (other.DeletionDate.Length != 0) {
      DeletionDate = other.DeletionDate;
    }
    if (other.ActiveFrom.Length != 0) {
      ActiveFrom = other.ActiveFrom;
    }
    if (other.ActiveUntil.Length != 0) {
      ActiveUntil = other.ActiveUntil;
    }
    if (other.PdfDocument.Length != 0) {
      PdfDocument = other.PdfDocument;
    }
    if (other.PdfDocRealPath.Length != 0) {
      PdfDocRealPath = other.PdfDocRealPath;
    }
    if (other.UserName.Length != 0) {
      UserName = other.UserName;
    }
    if (other.ErrorCode != 0) {
      ErrorCode = other.ErrorCode;
    }
    if (other.ErrorMessage.Length != 0) {
      ErrorMessage = other.ErrorMessage;
    }
    // Combines both unknown-field sets into this instance's set instead of replacing it, so
    // unrecognized data from both sides is kept.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    // ReadRawMessage takes the IBufferMessage path and calls InternalMergeFrom with a
    // ParseContext. Fields already set are overwritten only by fields that actually appear in the
    // input.
    input.ReadRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
    uint tag;
    // ReadTag returns 0 once the input is used up, which ends the loop. A field that appears more
    // than once is assigned again each time, so the last occurrence wins.
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        default:
          // Any tag not listed below lands here and is kept rather than dropped. This includes a
          // known field number arriving with a different wire type: field 2 sent as a varint has
          // tag 16, not 21, so it goes to _unknownFields instead of DocumentId.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
          break;
        case 10: {
          // Assigning through the property runs the not-null check; ReadString returns a string
          // for every successful read, including "" for a zero-length value.
          DocumentIsoId = input.ReadString();
          break;
        }
        case 21: {
          // Reads the four bytes that match the tag-21 case in InternalWriteTo. A zero value that
          // arrives explicitly is still assigned, which sets DocumentId to 0.
          DocumentId = input.ReadSFixed32();
          break;
        }
        case 29: {
          SignatureRequestId = input.ReadSFixed32();
          break;
        }
        case 34: {
          Created = input.ReadString();
          break;
        }
        case 45: {
          Pages = input.ReadSFixed32();
          break;
        }
        case 53: {
          Resolution = input.ReadSFixed32();
          break;
        }
        case 58: {
          Hash = input.ReadString();
          break;
        }
        case 66: {
          Name = input.ReadString();
          break;
        }
        case 74: {
          Due = input.ReadString();
          break;
        }
        case 85: {
          StatusId = input.ReadSFixed32();
          break;
        }
        case 90: {
          Status = input.ReadString();
          break;
        }
        case 101: {
          Template = input.ReadSFixed32();
          break;
        }
        case 109: {
          OtherSignaturesNeeded = input.ReadSFixed32();
          break;
        }
        case 114: {
          Signers = input.ReadString();
          break;
        }
        case 122: {
          LastUpdate = input.ReadString();
          break;
        }
        // The case uses 130 because ReadTag returns the decoded varint value, not the raw two
        // bytes 130,1 seen in InternalWriteTo.
        case 130: {
          ExternalId = input.ReadString();
          break;
        }
        case 141: {
          AllowAddPhotoAttachment = input.ReadSFixed32();
          break;
        }
        case 149: {
          AllowAddPhotoSignature = input.ReadSFixed32();
          break;
        }
        case 157: {
          AllowSingleSignature = input.ReadSFixed32();
          break;
        }
        case 165: {
          TapToSignOnly = input.ReadSFixed32();
          break;
        }
        case 173: {
          SortOrder = input.ReadSFixed32();
          break;
        }
        case 176: {
          // ReadBool treats any nonzero varint as true, so a writer that sends 2 here still yields
          // Synced = true.
          Synced = input.ReadBool();
          break;
        }
        case 189: {
          IsFormfieldDoc = input.ReadSFixed32();
          break;
        }
        case 194: {
          DeletionDate = input.ReadString();
          break;
        }
        case 202: {
          ActiveFrom = input.ReadString();
          break;
        }
        case 210: {
          ActiveUntil = input.ReadString();
          break;
        }
        case 218: {
          PdfDocument = input.ReadString();
          break;
        }
        case 226: {
          PdfDocRealPath = input.ReadString();
          break;
        }
        case 234: {
          UserName = input.ReadString();
          break;
        }
        case 245: {
          ErrorCode = input.ReadSFixed32();
          break;
        }
        case 250: {
          // The last known case. Its tag value 250 is the decoded form of the two bytes 250,1
          // written for field 31.
          ErrorMessage = input.ReadString();
          break;
        }
      }
    }
  }
}

#endregion

}

#endregion Designer generated code
