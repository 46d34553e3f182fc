/*
 * Holds 53 scalar fields (10 ints, 12 doubles, 2 bools and 29 strings) and converts them to and
 * from the Protocol Buffers binary format. Decoding starts at the static Parser or
 * MergeFrom(CodedInputStream) and reaches InternalMergeFrom, which matches each tag and assigns
 * through the property setters. Encoding starts at WriteTo and reaches InternalWriteTo, and
 * CalculateSize must predict exactly the bytes that method emits. Every field treats zero, false
 * or empty as unset, so writing, hashing and merging all skip such values. Tags with no matching
 * case go into one unknown-field set, which parsing fills and which writing, merging, equality and
 * hashing all use.
 */
namespace com.so.tyrConnector {
    /// <summary>
    /// Implements IBufferMessage as well as IMessage, which lets the library call the
    /// InternalWriteTo and InternalMergeFrom methods below with ref-struct contexts instead of
    /// going through streams. Being sealed, no subclass can add state that Equals, Clone or the
    /// copy constructor would miss.
    /// </summary>
    public sealed class TyrDocumentSigFieldInfo : Google.Protobuf.IMessage<TyrDocumentSigFieldInfo>, Google.Protobuf.IMessage, System.IEquatable<TyrDocumentSigFieldInfo>, Google.Protobuf.IDeepCloneable<TyrDocumentSigFieldInfo>, Google.Protobuf.IBufferMessage {
        /// <summary>
        /// One parser instance is shared by every decode. Its factory hands out a fresh,
        /// all-default instance, and the parser then fills it through MergeFrom, so a parsed
        /// message never inherits values from an earlier one.
        /// </summary>
        private static readonly Google.Protobuf.MessageParser<TyrDocumentSigFieldInfo> _parser = new Google.Protobuf.MessageParser<TyrDocumentSigFieldInfo>(() => new TyrDocumentSigFieldInfo());
        /// <summary>
        /// Stays null until InternalMergeFrom meets a tag with no matching case, or until MergeFrom
        /// brings in another message's set. It is written after all known fields, counted by
        /// CalculateSize, and included in Equals and GetHashCode, so unrecognised data survives a
        /// parse-then-write round trip.
        /// </summary>
        private Google.Protobuf.UnknownFieldSet _unknownFields;

        /// <summary>Field number for the "signatureFieldIsoId" field.</summary>
        public const int SignatureFieldIsoIdFieldNumber = 1;

        /// <summary>Field number for the "signatureFieldId" field.</summary>
        public const int SignatureFieldIdFieldNumber = 2;
        /// <summary>
        /// Encoded as sfixed32 (wire type 5), so it always costs 4 bytes after its tag, whatever
        /// its magnitude. A negative value costs no more than a positive one.
        /// </summary>
        private int signatureFieldId_;

        /// <summary>Field number for the "documentIsoId" field.</summary>
        public const int DocumentIsoIdFieldNumber = 3;

        /// <summary>Field number for the "documentId" field.</summary>
        public const int DocumentIdFieldNumber = 4;
        /// <summary>
        /// As with every int field here, 0 is the unset value. A DocumentId of 0 is neither written
        /// nor copied by MergeFrom, so a receiver cannot tell 0 from absent.
        /// </summary>
        private int documentId_;

        /// <summary>Field number for the "page" field.</summary>
        public const int PageFieldNumber = 5;
        /// <summary>
        /// Its tag is built as field number shifted left by three, combined with the wire type: 5
        /// &lt;&lt; 3 | 5 = 45. That single byte is written before the 4-byte value and matched by
        /// case 45 when reading.
        /// </summary>
        private int page_;

        /// <summary>Field number for the "title" field.</summary>
        public const int TitleFieldNumber = 6;

        /// <summary>Field number for the "x" field.</summary>
        public const int XFieldNumber = 7;
        /// <summary>
        /// Doubles travel as fixed64 (wire type 1), taking 8 bytes after the tag. For this field
        /// the tag is 7 &lt;&lt; 3 | 1 = 57.
        /// </summary>
        private double x_;

        /// <summary>Field number for the "y" field.</summary>
        public const int YFieldNumber = 8;
        /// <summary>
        /// Equals compares doubles by bit pattern. Two NaNs with the same bits therefore count as
        /// equal, while 0.0 and -0.0 count as different.
        /// </summary>
        private double y_;

        /// <summary>Field number for the "width" field.</summary>
        public const int WidthFieldNumber = 9;
        /// <summary>
        /// The != 0D tests treat -0.0 as equal to zero. A negative zero is therefore skipped on
        /// write and on merge, and reads back as 0.0.
        /// </summary>
        private double width_;

        /// <summary>Field number for the "height" field.</summary>
        public const int HeightFieldNumber = 10;
        /// <summary>
        /// Field 10 still gets a one-byte tag (81). From field 16 on, the tag value reaches 128 or
        /// more and needs two varint bytes, which is why CalculateSize changes from 1 + to 2 + at
        /// that point.
        /// </summary>
        private double height_;

        /// <summary>Field number for the "signed" field.</summary>
        public const int SignedFieldNumber = 11;

        /// <summary>Field number for the "rejected" field.</summary>
        public const int RejectedFieldNumber = 12;

        /// <summary>Field number for the "mandatory" field.</summary>
        public const int MandatoryFieldNumber = 13;
        /// <summary>
        /// Held as an int, not a bool. Any non-zero value is written as 4 bytes under tag 109 (13
        /// &lt;&lt; 3 | 5), and the exact value comes back on read.
        /// </summary>
        private int mandatory_;

        /// <summary>Field number for the "signatureType" field.</summary>
        public const int SignatureTypeFieldNumber = 14;
        /// <summary>
        /// Tag 117 comes from 14 &lt;&lt; 3 | 5. It is the last sfixed32 field whose tag fits in
        /// one byte.
        /// </summary>
        private int signatureType_;

        /// <summary>Field number for the "sync" field.</summary>
        public const int SyncFieldNumber = 15;

        /// <summary>Field number for the "encryptedBiodata" field.</summary>
        public const int EncryptedBiodataFieldNumber = 16;

        /// <summary>Field number for the "encryptedRandomKey" field.</summary>
        public const int EncryptedRandomKeyFieldNumber = 17;

        /// <summary>Field number for the "signatureImage" field.</summary>
        public const int SignatureImageFieldNumber = 18;

        /// <summary>Field number for the "active" field.</summary>
        public const int ActiveFieldNumber = 19;
        /// <summary>
        /// Bools use varint wire type 0. When true they cost 3 bytes: the 2-byte tag 152,1 plus a
        /// single value byte. False is never written.
        /// </summary>
        private bool active_;

        /// <summary>Field number for the "adHoc" field.</summary>
        public const int AdHocFieldNumber = 20;
        /// <summary>
        /// Encoding, merging and comparison handle AdHoc separately from AdHocCode, AdHocHost,
        /// AdHocPort and AdHocPath. Setting one never changes the others.
        /// </summary>
        private bool adHoc_;

        /// <summary>Field number for the "adHocCode" field.</summary>
        public const int AdHocCodeFieldNumber = 21;

        /// <summary>Field number for the "adHocHost" field.</summary>
        public const int AdHocHostFieldNumber = 22;

        /// <summary>Field number for the "adHocPort" field.</summary>
        public const int AdHocPortFieldNumber = 23;
        /// <summary>
        /// Takes any int the setter receives. Because 0 means unset, a port of 0 is never written
        /// and MergeFrom never copies it.
        /// </summary>
        private int adHocPort_;

        /// <summary>Field number for the "adHocPath" field.</summary>
        public const int AdHocPathFieldNumber = 24;

        /// <summary>Field number for the "failed" field.</summary>
        public const int FailedFieldNumber = 25;
        /// <summary>
        /// Field 25 with wire type 5 gives tag 205. As a varint it is written as bytes 205,1: the
        /// low seven bits with the continuation bit set are 205, and 205 &gt;&gt; 7 = 1.
        /// </summary>
        private int failed_;

        /// <summary>Field number for the "externalId" field.</summary>
        public const int ExternalIdFieldNumber = 26;

        /// <summary>Field number for the "stampImage" field.</summary>
        public const int StampImageFieldNumber = 27;

        /// <summary>Field number for the "stampPosition" field.</summary>
        public const int StampPositionFieldNumber = 28;
        /// <summary>
        /// Field 28 gives tag 28 &lt;&lt; 3 | 5 = 229, written as bytes 229,1 and matched by case
        /// 229.
        /// </summary>
        private int stampPosition_;

        /// <summary>Field number for the "lineoneText" field.</summary>
        public const int LineoneTextFieldNumber = 29;

        /// <summary>Field number for the "linetwoText" field.</summary>
        public const int LinetwoTextFieldNumber = 30;

        /// <summary>Field number for the "textHeight" field.</summary>
        public const int TextHeightFieldNumber = 31;
        /// <summary>
        /// Field 31 as fixed64 gives 31 &lt;&lt; 3 | 1 = 249, written as bytes 249,1. It is the
        /// last double tag below 256.
        /// </summary>
        private double textHeight_;

        /// <summary>Field number for the "textWidth" field.</summary>
        public const int TextWidthFieldNumber = 32;
        /// <summary>
        /// Field 32 gives tag 257. Its varint bytes are 129,2: 257 &amp; 0x7F = 1 with the
        /// continuation bit set gives 129, and 257 &gt;&gt; 7 = 2. InternalMergeFrom matches the
        /// decoded value 257.
        /// </summary>
        private double textWidth_;

        /// <summary>Field number for the "textX" field.</summary>
        public const int TextXFieldNumber = 33;
        /// <summary>
        /// Field 33 gives tag 265, written as bytes 137,2.
        /// </summary>
        private double textX_;

        /// <summary>Field number for the "textY" field.</summary>
        public const int TextYFieldNumber = 34;
        /// <summary>
        /// Field 34 gives tag 273, written as bytes 145,2.
        /// </summary>
        private double textY_;

        /// <summary>Field number for the "textColor" field.</summary>
        public const int TextColorFieldNumber = 35;

        /// <summary>Field number for the "imageWidth" field.</summary>
        public const int ImageWidthFieldNumber = 36;
        /// <summary>
        /// Field 36 gives tag 289, written as bytes 161,2. Like the other doubles, it is 8 bytes
        /// when non-zero.
        /// </summary>
        private double imageWidth_;

        /// <summary>Field number for the "imageHeight" field.</summary>
        public const int ImageHeightFieldNumber = 37;
        /// <summary>
        /// Field 37 gives tag 297, written as bytes 169,2.
        /// </summary>
        private double imageHeight_;

        /// <summary>Field number for the "offsetX" field.</summary>
        public const int OffsetXFieldNumber = 38;
        /// <summary>
        /// Field 38 gives tag 305, written as bytes 177,2.
        /// </summary>
        private double offsetX_;

        /// <summary>Field number for the "offsetY" field.</summary>
        public const int OffsetYFieldNumber = 39;
        /// <summary>
        /// Field 39 gives tag 313, written as bytes 185,2.
        /// </summary>
        private double offsetY_;

        /// <summary>Field number for the "preliminaryDocHash" field.</summary>
        public const int PreliminaryDocHashFieldNumber = 40;

        /// <summary>Field number for the "finalDocumentHash" field.</summary>
        public const int FinalDocumentHashFieldNumber = 41;

        /// <summary>Field number for the "rsaSignature" field.</summary>
        public const int RsaSignatureFieldNumber = 42;

        /// <summary>Field number for the "deviceCertificate" field.</summary>
        public const int DeviceCertificateFieldNumber = 43;

        /// <summary>Field number for the "notaryInfoText" field.</summary>
        public const int NotaryInfoTextFieldNumber = 44;

        /// <summary>Field number for the "misc" field.</summary>
        public const int MiscFieldNumber = 45;

        /// <summary>Field number for the "location" field.</summary>
        public const int LocationFieldNumber = 56;

        /// <summary>Field number for the "reason" field.</summary>
        public const int ReasonFieldNumber = 47;

        /// <summary>Field number for the "contactInfo" field.</summary>
        public const int ContactInfoFieldNumber = 48;

        /// <summary>Field number for the "deviceUUID" field.</summary>
        public const int DeviceUUIDFieldNumber = 49;

        /// <summary>Field number for the "machineName" field.</summary>
        public const int MachineNameFieldNumber = 50;

        /// <summary>Field number for the "status" field.</summary>
        public const int StatusFieldNumber = 51;
        /// <summary>
        /// Field 51 gives tag 413. Its varint bytes are 157,3: 413 - 384 = 29, plus the
        /// continuation bit gives 157, and 413 &gt;&gt; 7 = 3.
        /// </summary>
        private int status_;

        /// <summary>Field number for the "errorCode" field.</summary>
        public const int ErrorCodeFieldNumber = 52;
        /// <summary>
        /// Field 52 gives tag 421, written as bytes 165,3. As with Status, 0 is unset and is never
        /// written.
        /// </summary>
        private int errorCode_;

        /// <summary>Field number for the "errorMessage" field.</summary>
        public const int ErrorMessageFieldNumber = 53;

        /// <summary>
        /// Decoding entry point. For example, Parser.ParseFrom(bytes) builds a fresh instance
        /// through the factory in _parser and runs InternalMergeFrom over the input.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static Google.Protobuf.MessageParser<TyrDocumentSigFieldInfo> Parser { get { return _parser; } }

        /// <summary>
        /// Returns entry 12 of the TyrConnectorReflection descriptor's message types. The index
        /// ties this class to that position in the descriptor, which reflection-based tools such as
        /// JsonFormatter read.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
            get { return global::com.so.tyrConnector.TyrConnectorReflection.Descriptor.MessageTypes[12]; }
        }

        /// <summary>
        /// Explicit interface member that forwards to the static Descriptor. Code holding only an
        /// IMessage reference reaches the same metadata.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        Google.Protobuf.Reflection.MessageDescriptor Google.Protobuf.IMessage.Descriptor {
            get { return Descriptor; }
        }

        /// <summary>
        /// All 29 string fields start as empty strings, and every string setter rejects null. Code
        /// that reads .Length in Equals, GetHashCode, CalculateSize, InternalWriteTo and MergeFrom
        /// therefore never meets a null.
        /// </summary>
        private string signatureFieldIsoId_ = "";
        private string documentIsoId_ = "";
        private string title_ = "";
        /// <summary>
        /// A string, not a bool. The empty string is its unset value, so it is never written,
        /// hashed or merged.
        /// </summary>
        private string signed_ = "";
        private string rejected_ = "";
        private string sync_ = "";
        /// <summary>
        /// String fields are written as UTF-8 with a length prefix, and ComputeStringSize counts
        /// UTF-8 bytes rather than chars. Any binary content must already be in text form before it
        /// is stored here.
        /// </summary>
        private string encryptedBiodata_ = "";
        private string encryptedRandomKey_ = "";
        private string signatureImage_ = "";
        private string adHocCode_ = "";
        private string adHocHost_ = "";
        private string adHocPath_ = "";
        private string externalId_ = "";
        private string stampImage_ = "";
        private string lineoneText_ = "";
        private string linetwoText_ = "";
        private string textColor_ = "";
        private string preliminaryDocHash_ = "";
        private string finalDocumentHash_ = "";
        private string rsaSignature_ = "";
        private string deviceCertificate_ = "";
        private string notaryInfoText_ = "";
        private string misc_ = "";
        /// <summary>
        /// Location uses field number 56 (tag 450), higher than every other field here.
        /// InternalWriteTo therefore emits it last, after ErrorMessage, keeping the output in
        /// ascending field order.
        /// </summary>
        private string location_ = "";
        private string reason_ = "";
        private string contactInfo_ = "";
        private string deviceUUID_ = "";
        private string machineName_ = "";
        /// <summary>
        /// Field 53 gives tag 426. It is the last string before Location in field order.
        /// </summary>
        private string errorMessage_ = "";

        /// <summary>
        /// Leaves every field at its declared default: 0, 0.0, false, or empty string.
        /// _unknownFields stays null, so a new instance encodes to zero bytes and CalculateSize
        /// returns 0.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public TyrDocumentSigFieldInfo() {
        }

        /// <summary>
        /// Copies all 53 fields one by one. Strings are shared by reference because they are
        /// immutable, while the unknown-field set goes through UnknownFieldSet.Clone. A null
        /// argument fails with NullReferenceException at the first field access.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public TyrDocumentSigFieldInfo(TyrDocumentSigFieldInfo other) : this() {
            signatureFieldIsoId_ = other.signatureFieldIsoId_;
            signatureFieldId_ = other.signatureFieldId_;
            documentIsoId_ = other.documentIsoId_;
            documentId_ = other.documentId_;
            page_ = other.page_;
            title_ = other.title_;
            x_ = other.x_;
            y_ = other.y_;
            width_ = other.width_;
            height_ = other.height_;
            signed_ = other.signed_;
            rejected_ = other.rejected_;
            mandatory_ = other.mandatory_;
            signatureType_ = other.signatureType_;
            sync_ = other.sync_;
            encryptedBiodata_ = other.encryptedBiodata_;
            encryptedRandomKey_ = other.encryptedRandomKey_;
            signatureImage_ = other.signatureImage_;
            active_ = other.active_;
            adHoc_ = other.adHoc_;
            adHocCode_ = other.adHocCode_;
            adHocHost_ = other.adHocHost_;
            adHocPort_ = other.adHocPort_;
            adHocPath_ = other.adHocPath_;
            failed_ = other.failed_;
            externalId_ = other.externalId_;
            stampImage_ = other.stampImage_;
            stampPosition_ = other.stampPosition_;
            lineoneText_ = other.lineoneText_;
            linetwoText_ = other.linetwoText_;
            textHeight_ = other.textHeight_;
            textWidth_ = other.textWidth_;
            textX_ = other.textX_;
            textY_ = other.textY_;
            textColor_ = other.textColor_;
            imageWidth_ = other.imageWidth_;
            imageHeight_ = other.imageHeight_;
            offsetX_ = other.offsetX_;
            offsetY_ = other.offsetY_;
            preliminaryDocHash_ = other.preliminaryDocHash_;
            finalDocumentHash_ = other.finalDocumentHash_;
            rsaSignature_ = other.rsaSignature_;
            deviceCertificate_ = other.deviceCertificate_;
            notaryInfoText_ = other.notaryInfoText_;
            misc_ = other.misc_;
            location_ = other.location_;
            reason_ = other.reason_;
            contactInfo_ = other.contactInfo_;
            deviceUUID_ = other.deviceUUID_;
            machineName_ = other.machineName_;
            status_ = other.status_;
            errorCode_ = other.errorCode_;
            errorMessage_ = other.errorMessage_;
            // Cloned rather than assigned, so the new message gets its own unknown-field set and
            // does not share the source's.
            _unknownFields = global::Google.Protobuf.UnknownFieldSet.Clone(other._unknownFields);
        }

        /// <summary>
        /// Delegates to the copy constructor. Since every field is a scalar or an immutable string,
        /// changing a property on the clone never changes the original.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public TyrDocumentSigFieldInfo Clone() {
            return new TyrDocumentSigFieldInfo(this);
        }

        /// <summary>
        /// Every string setter runs its value through ProtoPreconditions.CheckNotNull. Assigning
        /// null throws ArgumentNullException instead of storing it, and this keeps the non-null
        /// rule that the serializer and Equals rely on.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string SignatureFieldIsoId {
            get { return signatureFieldIsoId_; }
            set {
                signatureFieldIsoId_ = Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        /// <summary>
        /// Int setters store the value as given, with no range check. Negative values are written
        /// as 4 bytes like any other, and only 0 is skipped on output.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int SignatureFieldId {
            get { return signatureFieldId_; }
            set {
                signatureFieldId_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string DocumentIsoId {
            get { return documentIsoId_; }
            set {
                documentIsoId_ = Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int DocumentId {
            get { return documentId_; }
            set {
                documentId_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int Page {
            get { return page_; }
            set {
                page_ = value;
            }
        }

        /// <summary>
        /// Title is field 6 with tag 50 (6 &lt;&lt; 3 | 2). An empty Title is treated exactly like
        /// one that was never set.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string Title {
            get { return title_; }
            set {
                title_ = Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        /// <summary>
        /// Accepts any double, including NaN and the infinities. These differ from 0D, so they are
        /// written, hashed and merged like ordinary values.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public double X {
            get { return x_; }
            set {
                x_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public double Y {
            get { return y_; }
            set {
                y_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public double Width {
            get { return width_; }
            set {
                width_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public double Height {
            get { return height_; }
            set {
                height_ = value;
            }
        }

        /// <summary>
        /// Setting Signed to an empty string makes it unset. MergeFrom from another message will
        /// then leave it unchanged rather than copy an empty value over it.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string Signed {
            get { return signed_; }
            set {
                signed_ = Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string Rejected {
            get { return rejected_; }
            set {
                rejected_ = Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int Mandatory {
            get { return mandatory_; }
            set {
                mandatory_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int SignatureType {
            get { return signatureType_; }
            set {
                signatureType_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string Sync {
            get { return sync_; }
            set {
                sync_ = Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string EncryptedBiodata {
            get { return encryptedBiodata_; }
            set {
                encryptedBiodata_ = Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string EncryptedRandomKey {
            get { return encryptedRandomKey_; }
            set {
                encryptedRandomKey_ = Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string SignatureImage {
            get { return signatureImage_; }
            set {
                signatureImage_ = Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        /// <summary>
        /// Only true is written (as varint 1 under tag 152,1), so false and absent look the same to
        /// a reader.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Active {
            get { return active_; }
            set {
                active_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool AdHoc {
            get { return adHoc_; }
            set {
                adHoc_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string AdHocCode {
            get { return adHocCode_; }
            set {
                adHocCode_ = Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string AdHocHost {
            get { return adHocHost_; }
            set {
                adHocHost_ = Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int AdHocPort {
            get { return adHocPort_; }
            set {
                adHocPort_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string AdHocPath {
            get { return adHocPath_; }
            set {
                adHocPath_ = Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int Failed {
            get { return failed_; }
            set {
                failed_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string ExternalId {
            get { return externalId_; }
            set {
                externalId_ = Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string StampImage {
            get { return stampImage_; }
            set {
                stampImage_ = Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int StampPosition {
            get { return stampPosition_; }
            set {
                stampPosition_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string LineoneText {
            get { return lineoneText_; }
            set {
                lineoneText_ = Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string LinetwoText {
            get { return linetwoText_; }
            set {
                linetwoText_ = Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public double TextHeight {
            get { return textHeight_; }
            set {
                textHeight_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public double TextWidth {
            get { return textWidth_; }
            set {
                textWidth_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public double TextX {
            get { return textX_; }
            set {
                textX_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public double TextY {
            get { return textY_; }
            set {
                textY_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string TextColor {
            get { return textColor_; }
            set {
                textColor_ = Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public double ImageWidth {
            get { return imageWidth_; }
            set {
                imageWidth_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public double ImageHeight {
            get { return imageHeight_; }
            set {
                imageHeight_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public double OffsetX {
            get { return offsetX_; }
            set {
                offsetX_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public double OffsetY {
            get { return offsetY_; }
            set {
                offsetY_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string PreliminaryDocHash {
            get { return preliminaryDocHash_; }
            set {
                preliminaryDocHash_ = Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string FinalDocumentHash {
            get { return finalDocumentHash_; }
            set {
                finalDocumentHash_ = Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string RsaSignature {
            get { return rsaSignature_; }
            set {
                rsaSignature_ = Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string DeviceCertificate {
            get { return deviceCertificate_; }
            set {
                deviceCertificate_ = Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string NotaryInfoText {
            get { return notaryInfoText_; }
            set {
                notaryInfoText_ = Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string Misc {
            get { return misc_; }
            set {
                misc_ = Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string Location {
            get { return location_; }
            set {
                location_ = Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string Reason {
            get { return reason_; }
            set {
                reason_ = Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string ContactInfo {
            get { return contactInfo_; }
            set {
                contactInfo_ = Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string DeviceUUID {
            get { return deviceUUID_; }
            set {
                deviceUUID_ = Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string MachineName {
            get { return machineName_; }
            set {
                machineName_ = Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        /// <summary>
        /// Status, ErrorCode and ErrorMessage are stored like every other field. The class itself
        /// never sets them from parsing or merging outcomes.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int Status {
            get { return status_; }
            set {
                status_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int ErrorCode {
            get { return errorCode_; }
            set {
                errorCode_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string ErrorMessage {
            get { return errorMessage_; }
            set {
                errorMessage_ = Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        /// <summary>
        /// The as cast yields null for any other type or for null, and the typed overload then
        /// returns false.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override bool Equals(object other) {
            return Equals(other as TyrDocumentSigFieldInfo);
        }

        /// <summary>
        /// Checks reference identity first, then compares fields in declaration order and returns
        /// false at the first difference. Unknown fields are compared last. A null argument gives
        /// false, and the same instance gives true at once.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Equals(TyrDocumentSigFieldInfo other) {
            if (ReferenceEquals(other, null)) {
                return false;
            }
            if (ReferenceEquals(other, this)) {
                return true;
            }
            // String != is an ordinal, case-sensitive comparison, so values that differ only in
            // case make the messages unequal.
            if (SignatureFieldIsoId != other.SignatureFieldIsoId) return false;
            if (SignatureFieldId != other.SignatureFieldId) return false;
            if (DocumentIsoId != other.DocumentIsoId) return false;
            if (DocumentId != other.DocumentId) return false;
            if (Page != other.Page) return false;
            if (Title != other.Title) return false;
            // BitwiseDoubleEqualityComparer compares raw bits instead of using ==. A message
            // holding NaN still equals itself and its clone, which == on doubles would not allow.
            if (!Google.Protobuf.Collections.ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(X, other.X)) return false;
            if (!Google.Protobuf.Collections.ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(Y, other.Y)) return false;
            if (!Google.Protobuf.Collections.ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(Width, other.Width)) return false;
            if (!Google.Protobuf.Collections.ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(Height, other.Height)) return false;
            if (Signed != other.Signed) return false;
            if (Rejected != other.Rejected) return false;
            if (Mandatory != other.Mandatory) return false;
            if (SignatureType != other.SignatureType) return false;
            if (Sync != other.Sync) return false;
            if (EncryptedBiodata != other.EncryptedBiodata) return false;
            if (EncryptedRandomKey != other.EncryptedRandomKey) return false;
            if (SignatureImage != other.SignatureImage) return false;
            if (Active != other.Active) return false;
            if (AdHoc != other.AdHoc) return false;
            if (AdHocCode != other.AdHocCode) return false;
            if (AdHocHost != other.AdHocHost) return false;
            if (AdHocPort != other.AdHocPort) return false;
            if (AdHocPath != other.AdHocPath) return false;
            if (Failed != other.Failed) return false;
            if (ExternalId != other.ExternalId) return false;
            if (StampImage != other.StampImage) return false;
            if (StampPosition != other.StampPosition) return false;
            if (LineoneText != other.LineoneText) return false;
            if (LinetwoText != other.LinetwoText) return false;
            if (!Google.Protobuf.Collections.ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(TextHeight, other.TextHeight)) return false;
            if (!Google.Protobuf.Collections.ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(TextWidth, other.TextWidth)) return false;
            if (!Google.Protobuf.Collections.ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(TextX, other.TextX)) return false;
            if (!Google.Protobuf.Collections.ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(TextY, other.TextY)) return false;
            if (TextColor != other.TextColor) return false;
            if (!Google.Protobuf.Collections.ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(ImageWidth, other.ImageWidth)) return false;
            if (!Google.Protobuf.Collections.ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(ImageHeight, other.ImageHeight)) return false;
            if (!Google.Protobuf.Collections.ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(OffsetX, other.OffsetX)) return false;
            if (!Google.Protobuf.Collections.ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(OffsetY, other.OffsetY)) return false;
            if (PreliminaryDocHash != other.PreliminaryDocHash) return false;
            if (FinalDocumentHash != other.FinalDocumentHash) return false;
            if (RsaSignature != other.RsaSignature) return false;
            if (DeviceCertificate != other.DeviceCertificate) return false;
            if (NotaryInfoText != other.NotaryInfoText) return false;
            if (Misc != other.Misc) return false;
            if (Location != other.Location) return false;
            if (Reason != other.Reason) return false;
            if (ContactInfo != other.ContactInfo) return false;
            if (DeviceUUID != other.DeviceUUID) return false;
            if (MachineName != other.MachineName) return false;
            if (Status != other.Status) return false;
            if (ErrorCode != other.ErrorCode) return false;
            if (ErrorMessage != other.ErrorMessage) return false;
            // Static object.Equals treats two null sets as equal and a null set against a non-null
            // one as unequal. Otherwise it defers to the set's own Equals.
            return Equals(_unknownFields, other._unknownFields);
        }

        /// <summary>
        /// Starts at 1 and XORs in the hash of each non-default field. Skipping defaults keeps the
        /// hash consistent with Equals. Example: with only Page = 3 set, hash = 1 ^ 3 = 2, since an
        /// int hashes to its own value.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override int GetHashCode() {
            int hash = 1;
            if (SignatureFieldIsoId.Length != 0) hash ^= SignatureFieldIsoId.GetHashCode();
            if (SignatureFieldId != 0) hash ^= SignatureFieldId.GetHashCode();
            if (DocumentIsoId.Length != 0) hash ^= DocumentIsoId.GetHashCode();
            if (DocumentId != 0) hash ^= DocumentId.GetHashCode();
            if (Page != 0) hash ^= Page.GetHashCode();
            if (Title.Length != 0) hash ^= Title.GetHashCode();
            // Uses the same bitwise comparer as Equals, so doubles that Equals treats as equal
            // also hash the same.
            if (X != 0D) hash ^= Google.Protobuf.Collections.ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(X);
            if (Y != 0D) hash ^= Google.Protobuf.Collections.ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(Y);
            if (Width != 0D) hash ^= Google.Protobuf.Collections.ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(Width);
            if (Height != 0D) hash ^= Google.Protobuf.Collections.ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(Height);
            if (Signed.Length != 0) hash ^= Signed.GetHashCode();
            if (Rejected.Length != 0) hash ^= Rejected.GetHashCode();
            if (Mandatory != 0) hash ^= Mandatory.GetHashCode();
            if (SignatureType != 0) hash ^= SignatureType.GetHashCode();
            if (Sync.Length != 0) hash ^= Sync.GetHashCode();
            if (EncryptedBiodata.Length != 0) hash ^= EncryptedBiodata.GetHashCode();
            if (EncryptedRandomKey.Length != 0) hash ^= EncryptedRandomKey.GetHashCode();
            if (SignatureImage.Length != 0) hash ^= SignatureImage.GetHashCode();
            // true.GetHashCode() is 1. With only Active set, the hash becomes 1 ^ 1 = 0, the same
            // as some other field combinations. XOR collisions like this are allowed, because
            // Equals decides equality.
            if (Active != false) hash ^= Active.GetHashCode();
            if (AdHoc != false) hash ^= AdHoc.GetHashCode();
            if (AdHocCode.Length != 0) hash ^= AdHocCode.GetHashCode();
            if (AdHocHost.Length != 0) hash ^= AdHocHost.GetHashCode();
            if (AdHocPort != 0) hash ^= AdHocPort.GetHashCode();
            if (AdHocPath.Length != 0) hash ^= AdHocPath.GetHashCode();
            if (Failed != 0) hash ^= Failed.GetHashCode();
            if (ExternalId.Length != 0) hash ^= ExternalId.GetHashCode();
            if (StampImage.Length != 0) hash ^= StampImage.GetHashCode();
            if (StampPosition != 0) hash ^= StampPosition.GetHashCode();
            if (LineoneText.Length != 0) hash ^= LineoneText.GetHashCode();
            if (LinetwoText.Length != 0) hash ^= LinetwoText.GetHashCode();
            if (TextHeight != 0D) hash ^= Google.Protobuf.Collections.ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(TextHeight);
            if (TextWidth != 0D) hash ^= Google.Protobuf.Collections.ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(TextWidth);
            if (TextX != 0D) hash ^= Google.Protobuf.Collections.ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(TextX);
            if (TextY != 0D) hash ^= Google.Protobuf.Collections.ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(TextY);
            if (TextColor.Length != 0) hash ^= TextColor.GetHashCode();
            if (ImageWidth != 0D) hash ^= Google.Protobuf.Collections.ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(ImageWidth);
            if (ImageHeight != 0D) hash ^= Google.Protobuf.Collections.ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(ImageHeight);
            if (OffsetX != 0D) hash ^= Google.Protobuf.Collections.ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(OffsetX);
            if (OffsetY != 0D) hash ^= Google.Protobuf.Collections.ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(OffsetY);
            if (PreliminaryDocHash.Length != 0) hash ^= PreliminaryDocHash.GetHashCode();
            if (FinalDocumentHash.Length != 0) hash ^= FinalDocumentHash.GetHashCode();
            if (RsaSignature.Length != 0) hash ^= RsaSignature.GetHashCode();
            if (DeviceCertificate.Length != 0) hash ^= DeviceCertificate.GetHashCode();
            if (NotaryInfoText.Length != 0) hash ^= NotaryInfoText.GetHashCode();
            if (Misc.Length != 0) hash ^= Misc.GetHashCode();
            if (Location.Length != 0) hash ^= Location.GetHashCode();
            if (Reason.Length != 0) hash ^= Reason.GetHashCode();
            if (ContactInfo.Length != 0) hash ^= ContactInfo.GetHashCode();
            if (DeviceUUID.Length != 0) hash ^= DeviceUUID.GetHashCode();
            if (MachineName.Length != 0) hash ^= MachineName.GetHashCode();
            if (Status != 0) hash ^= Status.GetHashCode();
            if (ErrorCode != 0) hash ^= ErrorCode.GetHashCode();
            if (ErrorMessage.Length != 0) hash ^= ErrorMessage.GetHashCode();
            // Included only when present. A message that never saw an unknown tag hashes from its
            // known fields alone.
            if (_unknownFields != null) {
                hash ^= _unknownFields.GetHashCode();
            }
            return hash;
        }

        /// <summary>
        /// Returns JSON text from JsonFormatter.ToDiagnosticString, listing the non-default fields.
        /// Long strings such as SignatureImage or StampImage appear in full in the result.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override string ToString() {
            return Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
        }

        /// <summary>
        /// Hands the stream to WriteRawMessage, which calls InternalWriteTo through IBufferMessage.
        /// Both paths produce identical bytes.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(Google.Protobuf.CodedOutputStream output) {
            output.WriteRawMessage(this);
        }

        /// <summary>
        /// Writes each non-default field as a precomputed varint tag followed by its value, in
        /// ascending field number. Unknown fields come at the end. The checks here must match
        /// CalculateSize exactly, or a length prefix computed from that size would disagree with
        /// the bytes written.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        void Google.Protobuf.IBufferMessage.InternalWriteTo(ref Google.Protobuf.WriteContext output) {
            if (SignatureFieldIsoId.Length != 0) {
                // Tag 10 = 1 << 3 | 2 marks a length-delimited field. WriteString then writes a
                // varint length and the UTF-8 bytes.
                output.WriteRawTag(10);
                output.WriteString(SignatureFieldIsoId);
            }
            if (SignatureFieldId != 0) {
                // Tag 21 = 2 << 3 | 5 marks a 4-byte sfixed32 value. The matching read is case 21
                // in InternalMergeFrom.
                output.WriteRawTag(21);
                output.WriteSFixed32(SignatureFieldId);
            }
            if (DocumentIsoId.Length != 0) {
                output.WriteRawTag(26);
                output.WriteString(DocumentIsoId);
            }
            if (DocumentId != 0) {
                output.WriteRawTag(37);
                output.WriteSFixed32(DocumentId);
            }
            if (Page != 0) {
                output.WriteRawTag(45);
                output.WriteSFixed32(Page);
            }
            if (Title.Length != 0) {
                output.WriteRawTag(50);
                output.WriteString(Title);
            }
            if (X != 0D) {
                // Tag 57 = 7 << 3 | 1. WriteDouble writes the 8 IEEE 754 bytes in little-endian
                // order.
                output.WriteRawTag(57);
                output.WriteDouble(X);
            }
            if (Y != 0D) {
                output.WriteRawTag(65);
                output.WriteDouble(Y);
            }
            if (Width != 0D) {
                output.WriteRawTag(73);
                output.WriteDouble(Width);
            }
            if (Height != 0D) {
                output.WriteRawTag(81);
                output.WriteDouble(Height);
            }
            if (Signed.Length != 0) {
                output.WriteRawTag(90);
                output.WriteString(Signed);
            }
            if (Rejected.Length != 0) {
                output.WriteRawTag(98);
                output.WriteString(Rejected);
            }
            if (Mandatory != 0) {
                output.WriteRawTag(109);
                output.WriteSFixed32(Mandatory);
            }
            if (SignatureType != 0) {
                output.WriteRawTag(117);
                output.WriteSFixed32(SignatureType);
            }
            if (Sync.Length != 0) {
                output.WriteRawTag(122);
                output.WriteString(Sync);
            }
            if (EncryptedBiodata.Length != 0) {
                // Field 16 is the first whose tag (16 << 3 | 2 = 130) needs two varint bytes. 130
                // & 0x7F = 2 with the continuation bit set gives 130, and 130 >> 7 = 1.
                output.WriteRawTag(130, 1);
                output.WriteString(EncryptedBiodata);
            }
            if (EncryptedRandomKey.Length != 0) {
                output.WriteRawTag(138, 1);
                output.WriteString(EncryptedRandomKey);
            }
            if (SignatureImage.Length != 0) {
                output.WriteRawTag(146, 1);
                output.WriteString(SignatureImage);
            }
            if (Active != false) {
                // Field 19 with wire type 0 gives 152, written as 152,1. WriteBool then writes a
                // single byte, 1.
                output.WriteRawTag(152, 1);
                output.WriteBool(Active);
            }
            if (AdHoc != false) {
                output.WriteRawTag(160, 1);
                output.WriteBool(AdHoc);
            }
            if (AdHocCode.Length != 0) {
                output.WriteRawTag(170, 1);
                output.WriteString(AdHocCode);
            }
            if (AdHocHost.Length != 0) {
                output.WriteRawTag(178, 1);
                output.WriteString(AdHocHost);
            }
            if (AdHocPort != 0) {
                output.WriteRawTag(189, 1);
                output.WriteSFixed32(AdHocPort);
            }
            if (AdHocPath.Length != 0) {
                output.WriteRawTag(194, 1);
                output.WriteString(AdHocPath);
            }
            if (Failed != 0) {
                output.WriteRawTag(205, 1);
                output.WriteSFixed32(Failed);
            }
            if (ExternalId.Length != 0) {
                output.WriteRawTag(210, 1);
                output.WriteString(ExternalId);
            }
            if (StampImage.Length != 0) {
                output.WriteRawTag(218, 1);
                output.WriteString(StampImage);
            }
            if (StampPosition != 0) {
                output.WriteRawTag(229, 1);
                output.WriteSFixed32(StampPosition);
            }
            if (LineoneText.Length != 0) {
                output.WriteRawTag(234, 1);
                output.WriteString(LineoneText);
            }
            if (LinetwoText.Length != 0) {
                output.WriteRawTag(242, 1);
                output.WriteString(LinetwoText);
            }
            if (TextHeight != 0D) {
                output.WriteRawTag(249, 1);
                output.WriteDouble(TextHeight);
            }
            if (TextWidth != 0D) {
                // Tag 257 needs bytes 129,2. From here the second tag byte is 2, until field 48
                // pushes it to 3.
                output.WriteRawTag(129, 2);
                output.WriteDouble(TextWidth);
            }
            if (TextX != 0D) {
                output.WriteRawTag(137, 2);
                output.WriteDouble(TextX);
            }
            if (TextY != 0D) {
                output.WriteRawTag(145, 2);
                output.WriteDouble(TextY);
            }
            if (TextColor.Length != 0) {
                output.WriteRawTag(154, 2);
                output.WriteString(TextColor);
            }
            if (ImageWidth != 0D) {
                output.WriteRawTag(161, 2);
                output.WriteDouble(ImageWidth);
            }
            if (ImageHeight != 0D) {
                output.WriteRawTag(169, 2);
                output.WriteDouble(ImageHeight);
            }
            if (OffsetX != 0D) {
                output.WriteRawTag(177, 2);
                output.WriteDouble(OffsetX);
            }
            if (OffsetY != 0D) {
                output.WriteRawTag(185, 2);
                output.WriteDouble(OffsetY);
            }
            if (PreliminaryDocHash.Length != 0) {
                output.WriteRawTag(194, 2);
                output.WriteString(PreliminaryDocHash);
            }
            if (FinalDocumentHash.Length != 0) {
                output.WriteRawTag(202, 2);
                output.WriteString(FinalDocumentHash);
            }
            if (RsaSignature.Length != 0) {
                output.WriteRawTag(210, 2);
                output.WriteString(RsaSignature);
            }
            if (DeviceCertificate.Length != 0) {
                output.WriteRawTag(218, 2);
                output.WriteString(DeviceCertificate);
            }
            if (NotaryInfoText.Length != 0) {
                output.WriteRawTag(226, 2);
                output.WriteString(NotaryInfoText);
            }
            if (Misc.Length != 0) {
                output.WriteRawTag(234, 2);
                output.WriteString(Misc);
            }
            // Reason is field 47 (tag 378, bytes 250,2). It follows Misc (45) directly because no
            // field here uses number 46.
            if (Reason.Length != 0) {
                output.WriteRawTag(250, 2);
                output.WriteString(Reason);
            }
            if (ContactInfo.Length != 0) {
                // Field 48 gives tag 386. Its varint bytes are 130,3: 386 - 384 = 2, plus the
                // continuation bit gives 130, and 386 >> 7 = 3.
                output.WriteRawTag(130, 3);
                output.WriteString(ContactInfo);
            }
            if (DeviceUUID.Length != 0) {
                output.WriteRawTag(138, 3);
                output.WriteString(DeviceUUID);
            }
            if (MachineName.Length != 0) {
                output.WriteRawTag(146, 3);
                output.WriteString(MachineName);
            }
            if (Status != 0) {
                output.WriteRawTag(157, 3);
                output.WriteSFixed32(Status);
            }
            if (ErrorCode != 0) {
                output.WriteRawTag(165, 3);
                output.WriteSFixed32(ErrorCode);
            }
            if (ErrorMessage.Length != 0) {
                output.WriteRawTag(170, 3);
                output.WriteString(ErrorMessage);
            }
            // Location is written after ErrorMessage because its field number 56 is the highest.
            // Bytes 194,3 encode tag 450: 450 - 384 = 66, plus the continuation bit gives 194, and
            // 450 >> 7 = 3.
            if (Location.Length != 0) {
                output.WriteRawTag(194, 3);
                output.WriteString(Location);
            }
            // Unknown fields are appended after all known ones, even when their field numbers are
            // lower. The bytes still decode correctly, because readers accept fields in any order.
            if (_unknownFields != null) {
                _unknownFields.WriteTo(ref output);
            }
        }

        /// <summary>
        /// Sums, for each non-default field, its tag length plus its payload length, using the same
        /// tests as InternalWriteTo. Tags are 1 byte for fields 1 to 15 and 2 bytes for higher
        /// ones. Example: only Page = 3 and Active = true gives (1 + 4) + (2 + 1) = 8.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
            int size = 0;
            if (SignatureFieldIsoId.Length != 0) {
                // ComputeStringSize includes the varint length prefix. Title "abc" would add 1 +
                // (1 + 3) = 5 bytes.
                size += 1 + Google.Protobuf.CodedOutputStream.ComputeStringSize(SignatureFieldIsoId);
            }
            if (SignatureFieldId != 0) {
                // 1-byte tag plus the 4 bytes of sfixed32, whatever the value.
                size += 1 + 4;
            }
            if (DocumentIsoId.Length != 0) {
                size += 1 + Google.Protobuf.CodedOutputStream.ComputeStringSize(DocumentIsoId);
            }
            if (DocumentId != 0) {
                size += 1 + 4;
            }
            if (Page != 0) {
                size += 1 + 4;
            }
            if (Title.Length != 0) {
                size += 1 + Google.Protobuf.CodedOutputStream.ComputeStringSize(Title);
            }
            if (X != 0D) {
                // 1-byte tag plus the 8 bytes of a double.
                size += 1 + 8;
            }
            if (Y != 0D) {
                size += 1 + 8;
            }
            if (Width != 0D) {
                size += 1 + 8;
            }
            if (Height != 0D) {
                size += 1 + 8;
            }
            if (Signed.Length != 0) {
                size += 1 + Google.Protobuf.CodedOutputStream.ComputeStringSize(Signed);
            }
            if (Rejected.Length != 0) {
                size += 1 + Google.Protobuf.CodedOutputStream.ComputeStringSize(Rejected);
            }
            if (Mandatory != 0) {
                size += 1 + 4;
            }
            if (SignatureType != 0) {
                size += 1 + 4;
            }
            if (Sync.Length != 0) {
                size += 1 + Google.Protobuf.CodedOutputStream.ComputeStringSize(Sync);
            }
            if (EncryptedBiodata.Length != 0) {
                // From field 16 on, the tag costs 2 bytes, matching the two-byte WriteRawTag
                // calls.
                size += 2 + Google.Protobuf.CodedOutputStream.ComputeStringSize(EncryptedBiodata);
            }
            if (EncryptedRandomKey.Length != 0) {
                size += 2 + Google.Protobuf.CodedOutputStream.ComputeStringSize(EncryptedRandomKey);
            }
            if (SignatureImage.Length != 0) {
                size += 2 + Google.Protobuf.CodedOutputStream.ComputeStringSize(SignatureImage);
            }
            if (Active != false) {
                // 2-byte tag plus one byte, because a true bool is written as the single varint 1.
                size += 2 + 1;
            }
            if (AdHoc != false) {
                size += 2 + 1;
            }
            if (AdHocCode.Length != 0) {
                size += 2 + Google.Protobuf.CodedOutputStream.ComputeStringSize(AdHocCode);
            }
            if (AdHocHost.Length != 0) {
                size += 2 + Google.Protobuf.CodedOutputStream.ComputeStringSize(AdHocHost);
            }
            if (AdHocPort != 0) {
                // 2-byte tag plus 4 bytes. An AdHocPort of 8080 still costs 6 bytes in total.
                size += 2 + 4;
            }
            if (AdHocPath.Length != 0) {
                size += 2 + Google.Protobuf.CodedOutputStream.ComputeStringSize(AdHocPath);
            }
            if (Failed != 0) {
                size += 2 + 4;
            }
            if (ExternalId.Length != 0) {
                size += 2 + Google.Protobuf.CodedOutputStream.ComputeStringSize(ExternalId);
            }
            if (StampImage.Length != 0) {
                size += 2 + Google.Protobuf.CodedOutputStream.ComputeStringSize(StampImage);
            }
            if (StampPosition != 0) {
                size += 2 + 4;
            }
            if (LineoneText.Length != 0) {
                size += 2 + Google.Protobuf.CodedOutputStream.ComputeStringSize(LineoneText);
            }
            if (LinetwoText.Length != 0) {
                size += 2 + Google.Protobuf.CodedOutputStream.ComputeStringSize(LinetwoText);
            }
            if (TextHeight != 0D) {
                size += 2 + 8;
            }
            if (TextWidth != 0D) {
                size += 2 + 8;
            }
            if (TextX != 0D) {
                size += 2 + 8;
            }
            if (TextY != 0D) {
                size += 2 + 8;
            }
            if (TextColor.Length != 0) {
                size += 2 + Google.Protobuf.CodedOutputStream.ComputeStringSize(TextColor);
            }
            if (ImageWidth != 0D) {
                size += 2 + 8;
            }
            if (ImageHeight != 0D) {
                size += 2 + 8;
            }
            if (OffsetX != 0D) {
                size += 2 + 8;
            }
            if (OffsetY != 0D) {
                size += 2 + 8;
            }
            if (PreliminaryDocHash.Length != 0) {
                size += 2 + Google.Protobuf.CodedOutputStream.ComputeStringSize(PreliminaryDocHash);
            }
            if (FinalDocumentHash.Length != 0) {
                size += 2 + Google.Protobuf.CodedOutputStream.ComputeStringSize(FinalDocumentHash);
            }
            if (RsaSignature.Length != 0) {
                size += 2 + Google.Protobuf.CodedOutputStream.ComputeStringSize(RsaSignature);
            }
            if (DeviceCertificate.Length != 0) {
                size += 2 + Google.Protobuf.CodedOutputStream.ComputeStringSize(DeviceCertificate);
            }
            if (NotaryInfoText.Length != 0) {
                size += 2 + Google.Protobuf.CodedOutputStream.ComputeStringSize(NotaryInfoText);
            }
            if (Misc.Length != 0) {
                size += 2 + Google.Protobuf.CodedOutputStream.ComputeStringSize(Misc);
            }
            // Location's size is added here, between Misc and Reason, although InternalWriteTo
            // writes it last. A sum does not depend on order, so the total still matches.
            if (Location.Length != 0) {
                size += 2 + Google.Protobuf.CodedOutputStream.ComputeStringSize(Location);
            }
            if (Reason.Length != 0) {
                size += 2 + Google.Protobuf.CodedOutputStream.ComputeStringSize(Reason);
            }
            if (ContactInfo.Length != 0) {
                size += 2 + Google.Protobuf.CodedOutputStream.ComputeStringSize(ContactInfo);
            }
            if (DeviceUUID.Length != 0) {
                size += 2 + Google.Protobuf.CodedOutputStream.ComputeStringSize(DeviceUUID);
            }
            if (MachineName.Length != 0) {
                size += 2 + Google.Protobuf.CodedOutputStream.ComputeStringSize(MachineName);
            }
            if (Status != 0) {
                size += 2 + 4;
            }
            if (ErrorCode != 0) {
                size += 2 + 4;
            }
            if (ErrorMessage.Length != 0) {
                size += 2 + Google.Protobuf.CodedOutputStream.ComputeStringSize(ErrorMessage);
            }
            // Adds the encoded size of the unknown-field set, matching the bytes it writes at the
            // end of InternalWriteTo.
            if (_unknownFields != null) {
                size += _unknownFields.CalculateSize();
            }
            return size;
        }

        /// <summary>
        /// Copies only the fields of other that are non-default, overwriting this message's values.
        /// Fields that are zero, false or empty in other leave this message unchanged, so a merge
        /// can never clear a field. A null argument does nothing.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(TyrDocumentSigFieldInfo other) {
            if (other == null) {
                return;
            }
            // Example: if this.SignatureFieldIsoId is "a", merging an other with "" keeps "a",
            // while merging one with "b" gives "b".
            if (other.SignatureFieldIsoId.Length != 0) {
                SignatureFieldIsoId = other.SignatureFieldIsoId;
            }
            if (other.SignatureFieldId != 0) {
                SignatureFieldId = other.SignatureFieldId;
            }
            if (other.DocumentIsoId.Length != 0) {
                DocumentIsoId = other.DocumentIsoId;
            }
            if (other.DocumentId != 0) {
                DocumentId = other.DocumentId;
            }
            if (other.Page != 0) {
                Page = other.Page;
            }
            if (other.Title.Length != 0) {
                Title = other.Title;
            }
            if (other.X != 0D) {
                // Because the test is != 0D, an other.X of -0.0 is not copied, while NaN is.
                X = other.X;
            }
            if (other.Y != 0D) {
                Y = other.Y;
            }
            if (other.Width != 0D) {
                Width = other.Width;
            }
            if (other.Height != 0D) {
                Height = other.Height;
            }
            if (other.Signed.Length != 0) {
                Signed = other.Signed;
            }
            if (other.Rejected.Length != 0) {
                Rejected = other.Rejected;
            }
            if (other.Mandatory != 0) {
                Mandatory = other.Mandatory;
            }
            if (other.SignatureType != 0) {
                SignatureType = other.SignatureType;
            }
            if (other.Sync.Length != 0) {
                Sync = other.Sync;
            }
            if (other.EncryptedBiodata.Length != 0) {
                EncryptedBiodata = other.EncryptedBiodata;
            }
            if (other.EncryptedRandomKey.Length != 0) {
                EncryptedRandomKey = other.EncryptedRandomKey;
            }
            if (other.SignatureImage.Length != 0) {
                SignatureImage = other.SignatureImage;
            }
            if (other.Active != false) {
                Active = other.Active;
            }
            if (other.AdHoc != false) {
                AdHoc = other.AdHoc;
            }
            if (other.AdHocCode.Length != 0) {
                AdHocCode = other.AdHocCode;
            }
            if (other.AdHocHost.Length != 0) {
                AdHocHost = other.AdHocHost;
            }
            if (other.AdHocPort != 0) {
                AdHocPort = other.AdHocPort;
            }
            if (other.AdHocPath.Length != 0) {
                AdHocPath = other.AdHocPath;
            }
            if (other.Failed != 0) {
                Failed = other.Failed;
            }
            if (other.ExternalId.Length != 0) {
                ExternalId = other.ExternalId;
            }
            if (other.StampImage.Length != 0) {
                StampImage = other.StampImage;
            }
            if (other.StampPosition != 0) {
                StampPosition = other.StampPosition;
            }
            if (other.LineoneText.Length != 0) {
                LineoneText = other.LineoneText;
            }
            if (other.LinetwoText.Length != 0) {
                LinetwoText = other.LinetwoText;
            }
            if (other.TextHeight != 0D) {
                TextHeight = other.TextHeight;
            }
            if (other.TextWidth != 0D) {
                TextWidth = other.TextWidth;
            }
            if (other.TextX != 0D) {
                TextX = other.TextX;
            }
            if (other.TextY != 0D) {
                TextY = other.TextY;
            }
            if (other.TextColor.Length != 0) {
                TextColor = other.TextColor;
            }
            if (other.ImageWidth != 0D) {
                ImageWidth = other.ImageWidth;
            }
            if (other.ImageHeight != 0D) {
                ImageHeight = other.ImageHeight;
            }
            if (other.OffsetX != 0D) {
                OffsetX = other.OffsetX;
            }
            if (other.OffsetY != 0D) {
                OffsetY = other.OffsetY;
            }
            if (other.PreliminaryDocHash.Length != 0) {
                PreliminaryDocHash = other.PreliminaryDocHash;
            }
            if (other.FinalDocumentHash.Length != 0) {
                FinalDocumentHash = other.FinalDocumentHash;
            }
            if (other.RsaSignature.Length != 0) {
                RsaSignature = other.RsaSignature;
            }
            if (other.DeviceCertificate.Length != 0) {
                DeviceCertificate = other.DeviceCertificate;
            }
            if (other.NotaryInfoText.Length != 0) {
                NotaryInfoText = other.NotaryInfoText;
            }
            if (other.Misc.Length != 0) {
                Misc = other.Misc;
            }
            if (other.Location.Length != 0) {
                Location = other.Location;
            }
            if (other.Reason.Length != 0) {
                Reason = other.Reason;
            }
            if (other.ContactInfo.Length != 0) {
                ContactInfo = other.ContactInfo;
            }
            if (other.DeviceUUID.Length != 0) {
                DeviceUUID = other.DeviceUUID;
            }
            if (other.MachineName.Length != 0) {
                MachineName = other.MachineName;
            }
            if (other.Status != 0) {
                Status = other.Status;
            }
            if (other.ErrorCode != 0) {
                ErrorCode = other.ErrorCode;
            }
            if (other.ErrorMessage.Length != 0) {
                ErrorMessage = other.ErrorMessage;
            }
            // Combines both unknown-field sets into this message's set. When neither side had
            // unknown fields, the result stays null.
            _unknownFields = Google.Protobuf.UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        /// <summary>
        /// Hands the stream to ReadRawMessage, which calls InternalMergeFrom. It merges into the
        /// current values rather than resetting them, so fields absent from the input keep what
        /// they held.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(Google.Protobuf.CodedInputStream input) {
            input.ReadRawMessage(this);
        }

        /// <summary>
        /// Reads tags until ReadTag returns 0 at the end of the input. The switch matches the whole
        /// tag, meaning field number and wire type together. If a field appears more than once, the
        /// last occurrence wins, because each case simply overwrites.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        void Google.Protobuf.IBufferMessage.InternalMergeFrom(ref Google.Protobuf.ParseContext input) {
            uint tag;
            while ((tag = input.ReadTag()) != 0) {
                switch (tag) {
                    // Any tag without a case lands here, including a known field number sent with
                    // a different wire type. For example, field 2 sent as a varint (tag 16) does
                    // not match case 21, so it is kept as an unknown field instead.
                    default:
                        _unknownFields = Google.Protobuf.UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                        break;
                    case 10: {
                        // Assigns through the property, so the CheckNotNull in the setter also
                        // runs during parsing. ReadString yields an empty string for a zero-length
                        // value.
                        SignatureFieldIsoId = input.ReadString();
                        break;
                    }
                    case 21: {
                        // ReadSFixed32 reads exactly 4 little-endian bytes as a signed int.
                        SignatureFieldId = input.ReadSFixed32();
                        break;
                    }
                    case 26: {
                        DocumentIsoId = input.ReadString();
                        break;
                    }
                    case 37: {
                        DocumentId = input.ReadSFixed32();
                        break;
                    }
                    case 45: {
                        Page = input.ReadSFixed32();
                        break;
                    }
                    case 50: {
                        Title = input.ReadString();
                        break;
                    }
                    case 57: {
                        // ReadDouble reads 8 little-endian bytes as an IEEE 754 double, so NaN and
                        // -0.0 come back with their exact bits.
                        X = input.ReadDouble();
                        break;
                    }
                    case 65: {
                        Y = input.ReadDouble();
                        break;
                    }
                    case 73: {
                        Width = input.ReadDouble();
                        break;
                    }
                    case 81: {
                        Height = input.ReadDouble();
                        break;
                    }
                    case 90: {
                        Signed = input.ReadString();
                        break;
                    }
                    case 98: {
                        Rejected = input.ReadString();
                        break;
                    }
                    case 109: {
                        // A Mandatory value of 0 in the input is stored as 0, which is the unset
                        // value, so it will not be written again.
                        Mandatory = input.ReadSFixed32();
                        break;
                    }
                    case 117: {
                        SignatureType = input.ReadSFixed32();
                        break;
                    }
                    case 122: {
                        Sync = input.ReadString();
                        break;
                    }
                    // ReadTag decodes the varint into one uint. Two-byte tags therefore appear
                    // here as their values (130 = 16 << 3 | 2), not as the bytes 130,1 that
                    // InternalWriteTo emits.
                    case 130: {
                        EncryptedBiodata = input.ReadString();
                        break;
                    }
                    case 138: {
                        EncryptedRandomKey = input.ReadString();
                        break;
                    }
                    case 146: {
                        SignatureImage = input.ReadString();
                        break;
                    }
                    case 152: {
                        // Stores the boolean that ReadBool decodes from the varint. A value of 1,
                        // as InternalWriteTo writes it, reads back as true.
                        Active = input.ReadBool();
                        break;
                    }
                    case 160: {
                        AdHoc = input.ReadBool();
                        break;
                    }
                    case 170: {
                        AdHocCode = input.ReadString();
                        break;
                    }
                    case 178: {
                        AdHocHost = input.ReadString();
                        break;
                    }
                    case 189: {
                        AdHocPort = input.ReadSFixed32();
                        break;
                    }
                    case 194: {
                        AdHocPath = input.ReadString();
                        break;
                    }
                    case 205: {
                        Failed = input.ReadSFixed32();
                        break;
                    }
                    case 210: {
                        ExternalId = input.ReadString();
                        break;
                    }
                    case 218: {
                        StampImage = input.ReadString();
                        break;
                    }
                    case 229: {
                        StampPosition = input.ReadSFixed32();
                        break;
                    }
                    case 234: {
                        LineoneText = input.ReadString();
                        break;
                    }
                    case 242: {
                        LinetwoText = input.ReadString();
                        break;
                    }
                    case 249: {
                        TextHeight = input.ReadDouble();
                        break;
                    }
                    // Case 257 matches the bytes 129,2 written for TextWidth, since 1 + 2 × 128 =
                    // 257.
                    case 257: {
                        TextWidth = input.ReadDouble();
                        break;
                    }
                    case 265: {
                        TextX = input.ReadDouble();
                        break;
                    }
                    case 273: {
                        TextY = input.ReadDouble();
                        break;
                    }
                    case 282: {
                        TextColor = input.ReadString();
                        break;
                    }
                    case 289: {
                        ImageWidth = input.ReadDouble();
                        break;
                    }
                    case 297: {
                        ImageHeight = input.ReadDouble();
                        break;
                    }
                    case 305: {
                        OffsetX = input.ReadDouble();
                        break;
                    }
                    case 313: {
                        OffsetY = input.ReadDouble();
                        break;
                    }
                    case 322: {
                        PreliminaryDocHash = input.ReadString();
                        break;
                    }
                    case 330: {
                        FinalDocumentHash = input.ReadString();
                        break;
                    }
                    case 338: {
                        RsaSignature = input.ReadString();
                        break;
                    }
                    case 346: {
                        DeviceCertificate = input.ReadString();
                        break;
                    }
                    case 354: {
                        NotaryInfoText = input.ReadString();
                        break;
                    }
                    case 362: {
                        Misc = input.ReadString();
                        break;
                    }
                    // Reason uses tag 378 (47 << 3 | 2). There is no case for field 46, so any
                    // data under that number goes to the unknown fields.
                    case 378: {
                        Reason = input.ReadString();
                        break;
                    }
                    case 386: {
                        ContactInfo = input.ReadString();
                        break;
                    }
                    case 394: {
                        DeviceUUID = input.ReadString();
                        break;
                    }
                    case 402: {
                        MachineName = input.ReadString();
                        break;
                    }
                    // Tag 413 = 51 << 3 | 5, the decoded form of the bytes 157,3 written for
                    // Status.
                    case 413: {
                        Status = input.ReadSFixed32();
                        break;
                    }
                    case 421: {
                        ErrorCode = input.ReadSFixed32();
                        break;
                    }
                    case 426: {
                        ErrorMessage = input.ReadString();
                        break;
                    }
                    // Location's tag 450 (56 << 3 | 2) is read in whatever position it arrives,
                    // although this class writes it last.
                    case 450: {
                        Location = input.ReadString();
                        break;
                    }
                }
            }
        }
    }
}
