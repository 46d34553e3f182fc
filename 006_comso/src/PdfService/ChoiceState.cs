/*
 * Defines two protocol buffer messages, each with copying, equality, hashing, size calculation,
 * merging and binary reading and writing. ChoiceState holds three repeated string lists and six
 * boolean options; TextAppearance holds two signed 32-bit integers, three doubles and a boolean.
 * Writing runs from WriteTo through WriteRawMessage into InternalWriteTo, and parsing runs from
 * MergeFrom(CodedInputStream) or Parser through ReadRawMessage into InternalMergeFrom.
 * CalculateSize has to match the bytes InternalWriteTo produces. Scalars at their default of
 * false, 0 or 0.0 are treated as unset and omitted, repeated fields are written one element at a
 * time and appended to on merge, and unrecognized fields are kept per instance and re-emitted.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Com.So.PdfService {

  #region Messages
  public sealed class ChoiceState : pb::IMessage<ChoiceState>, pb::IBufferMessage {
    private static readonly pb::MessageParser<ChoiceState> _parser = new pb::MessageParser<ChoiceState>(() => new ChoiceState());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ChoiceState> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 25 must match this message's position in the PdfServiceReflection descriptor's
      // message list.
      get { return global::Com.So.PdfService.PdfServiceReflection.Descriptor.MessageTypes[25]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ChoiceState() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ChoiceState(ChoiceState other) : this() {
      // Cloning each RepeatedField gives the copy its own lists; the string elements are shared,
      // which is harmless because strings are immutable.
      choices_ = other.choices_.Clone();
      selection_ = other.selection_.Clone();
      combo_ = other.combo_;
      edit_ = other.edit_;
      sort_ = other.sort_;
      multiSelect_ = other.multiSelect_;
      doNotSpellCheck_ = other.doNotSpellCheck_;
      commitOnSetChange_ = other.commitOnSetChange_;
      optionDisplayValues_ = other.optionDisplayValues_.Clone();
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ChoiceState Clone() {
      return new ChoiceState(this);
    }

    /// <summary>Field number for the "choices" field.</summary>
    public const int ChoicesFieldNumber = 1;
    /// <summary>
    /// Codec tag 10 is field 1 with wire type 2. Each string is written with its own tag and length
    /// prefix, never packed.
    /// </summary>
    private static readonly pb::FieldCodec<string> _repeated_choices_codec
        = pb::FieldCodec.ForString(10);
    /// <summary>
    /// The list is readonly and exposed without a setter, so callers change its contents in place
    /// and the instance never sees a different list object.
    /// </summary>
    private readonly pbc::RepeatedField<string> choices_ = new pbc::RepeatedField<string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<string> Choices {
      get { return choices_; }
    }

    /// <summary>Field number for the "selection" field.</summary>
    public const int SelectionFieldNumber = 2;
    /// <summary>
    /// Tag 18 is field 2 (16) with wire type 2.
    /// </summary>
    private static readonly pb::FieldCodec<string> _repeated_selection_codec
        = pb::FieldCodec.ForString(18);
    private readonly pbc::RepeatedField<string> selection_ = new pbc::RepeatedField<string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<string> Selection {
      get { return selection_; }
    }

    /// <summary>Field number for the "combo" field.</summary>
    public const int ComboFieldNumber = 3;
    private bool combo_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Combo {
      get { return combo_; }
      set {
        combo_ = value;
      }
    }

    /// <summary>Field number for the "edit" field.</summary>
    public const int EditFieldNumber = 4;
    private bool edit_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Edit {
      get { return edit_; }
      set {
        edit_ = value;
      }
    }

    /// <summary>Field number for the "sort" field.</summary>
    public const int SortFieldNumber = 5;
    private bool sort_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Sort {
      get { return sort_; }
      set {
        sort_ = value;
      }
    }

    /// <summary>Field number for the "multiSelect" field.</summary>
    public const int MultiSelectFieldNumber = 6;
    private bool multiSelect_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool MultiSelect {
      get { return multiSelect_; }
      set {
        multiSelect_ = value;
      }
    }

    /// <summary>Field number for the "doNotSpellCheck" field.</summary>
    public const int DoNotSpellCheckFieldNumber = 7;
    private bool doNotSpellCheck_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool DoNotSpellCheck {
      get { return doNotSpellCheck_; }
      set {
        doNotSpellCheck_ = value;
      }
    }

    /// <summary>Field number for the "commitOnSetChange" field.</summary>
    public const int CommitOnSetChangeFieldNumber = 8;
    private bool commitOnSetChange_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool CommitOnSetChange {
      get { return commitOnSetChange_; }
      set {
        commitOnSetChange_ = value;
      }
    }

    /// <summary>Field number for the "optionDisplayValues" field.</summary>
    public const int OptionDisplayValuesFieldNumber = 9;
    /// <summary>
    /// Tag 74 is field 9 (72) with wire type 2.
    /// </summary>
    private static readonly pb::FieldCodec<string> _repeated_optionDisplayValues_codec
        = pb::FieldCodec.ForString(74);
    private readonly pbc::RepeatedField<string> optionDisplayValues_ = new pbc::RepeatedField<string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<string> OptionDisplayValues {
      get { return optionDisplayValues_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // When other is null or of another type, the `as` cast gives null, and the typed overload
      // returns false.
      return Equals(other as ChoiceState);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ChoiceState other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // RepeatedField.Equals compares element by element in order, so ["a","b"] and ["b","a"] are
      // unequal.
      if(!choices_.Equals(other.choices_)) return false;
      if(!selection_.Equals(other.selection_)) return false;
      if (Combo != other.Combo) return false;
      if (Edit != other.Edit) return false;
      if (Sort != other.Sort) return false;
      if (MultiSelect != other.MultiSelect) return false;
      if (DoNotSpellCheck != other.DoNotSpellCheck) return false;
      if (CommitOnSetChange != other.CommitOnSetChange) return false;
      if(!optionDisplayValues_.Equals(other.optionDisplayValues_)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Repeated fields are hashed whether or not they are empty, unlike the scalars below, which
      // are skipped at their default.
      hash ^= choices_.GetHashCode();
      hash ^= selection_.GetHashCode();
      if (Combo != false) hash ^= Combo.GetHashCode();
      if (Edit != false) hash ^= Edit.GetHashCode();
      if (Sort != false) hash ^= Sort.GetHashCode();
      if (MultiSelect != false) hash ^= MultiSelect.GetHashCode();
      if (DoNotSpellCheck != false) hash ^= DoNotSpellCheck.GetHashCode();
      if (CommitOnSetChange != false) hash ^= CommitOnSetChange.GetHashCode();
      hash ^= optionDisplayValues_.GetHashCode();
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
      // Lists are written in field-number order among the scalars; an empty list writes no bytes
      // at all.
      choices_.WriteTo(ref output, _repeated_choices_codec);
      selection_.WriteTo(ref output, _repeated_selection_codec);
      if (Combo != false) {
        output.WriteRawTag(24);
        output.WriteBool(Combo);
      }
      if (Edit != false) {
        output.WriteRawTag(32);
        output.WriteBool(Edit);
      }
      if (Sort != false) {
        output.WriteRawTag(40);
        output.WriteBool(Sort);
      }
      if (MultiSelect != false) {
        output.WriteRawTag(48);
        output.WriteBool(MultiSelect);
      }
      if (DoNotSpellCheck != false) {
        output.WriteRawTag(56);
        output.WriteBool(DoNotSpellCheck);
      }
      if (CommitOnSetChange != false) {
        output.WriteRawTag(64);
        output.WriteBool(CommitOnSetChange);
      }
      optionDisplayValues_.WriteTo(ref output, _repeated_optionDisplayValues_codec);
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // Each element costs a tag byte, a length varint and its UTF-8 bytes. For example, choices
      // ["ab","c"] give (1+1+2)+(1+1+1) = 7 bytes.
      size += choices_.CalculateSize(_repeated_choices_codec);
      size += selection_.CalculateSize(_repeated_selection_codec);
      if (Combo != false) {
        size += 1 + 1;
      }
      if (Edit != false) {
        size += 1 + 1;
      }
      if (Sort != false) {
        size += 1 + 1;
      }
      if (MultiSelect != false) {
        size += 1 + 1;
      }
      if (DoNotSpellCheck != false) {
        size += 1 + 1;
      }
      if (CommitOnSetChange != false) {
        size += 1 + 1;
      }
      // Field 9 is still below 16, so its tag 74 fits in the single tag byte that the codec counts
      // for each element.
      size += optionDisplayValues_.CalculateSize(_repeated_optionDisplayValues_codec);
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ChoiceState other) {
      if (other == null) {
        return;
      }
      // Add appends rather than replaces, so entries already present are duplicated. Merging ["a"]
      // into ["a"] yields ["a","a"].
      choices_.Add(other.choices_);
      selection_.Add(other.selection_);
      // As with the lists, a false flag in other is treated as unset and never clears a flag set
      // here.
      if (other.Combo != false) {
        Combo = other.Combo;
      }
      if (other.Edit != false) {
        Edit = other.Edit;
      }
      if (other.Sort != false) {
        Sort = other.Sort;
      }
      if (other.MultiSelect != false) {
        MultiSelect = other.MultiSelect;
      }
      if (other.DoNotSpellCheck != false) {
        DoNotSpellCheck = other.DoNotSpellCheck;
      }
      if (other.CommitOnSetChange != false) {
        CommitOnSetChange = other.CommitOnSetChange;
      }
      optionDisplayValues_.Add(other.optionDisplayValues_);
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of input, which stops the loop. Tags may appear in any order,
      // and interleaved list elements keep their relative order within each list.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unmatched tags are kept in _unknownFields, so InternalWriteTo can write them back
            // after the known fields.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // Each occurrence of tag 10 appends a single string, so a list of n choices arrives as
            // n separate tagged entries.
            choices_.AddEntriesFrom(ref input, _repeated_choices_codec);
            break;
          }
          case 18: {
            selection_.AddEntriesFrom(ref input, _repeated_selection_codec);
            break;
          }
          case 24: {
            Combo = input.ReadBool();
            break;
          }
          case 32: {
            Edit = input.ReadBool();
            break;
          }
          case 40: {
            Sort = input.ReadBool();
            break;
          }
          case 48: {
            MultiSelect = input.ReadBool();
            break;
          }
          case 56: {
            DoNotSpellCheck = input.ReadBool();
            break;
          }
          case 64: {
            CommitOnSetChange = input.ReadBool();
            break;
          }
          case 74: {
            optionDisplayValues_.AddEntriesFrom(ref input, _repeated_optionDisplayValues_codec);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Stores two signed 32-bit integers, three doubles and a boolean, with the integers and doubles
  /// encoded in fixed width rather than as varints. Equality compares the doubles by bit pattern.
  /// </summary>
  public sealed class TextAppearance : pb::IMessage<TextAppearance>, pb::IBufferMessage {
    private static readonly pb::MessageParser<TextAppearance> _parser = new pb::MessageParser<TextAppearance>(() => new TextAppearance());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<TextAppearance> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 26 must match this message's position in the PdfServiceReflection descriptor's
      // message list.
      get { return global::Com.So.PdfService.PdfServiceReflection.Descriptor.MessageTypes[26]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TextAppearance() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TextAppearance(TextAppearance other) : this() {
      // Every field is a value type, so copying the fields and cloning the unknown fields gives a
      // fully independent copy.
      fontIndex_ = other.fontIndex_;
      fontSize_ = other.fontSize_;
      red_ = other.red_;
      green_ = other.green_;
      blue_ = other.blue_;
      isGray_ = other.isGray_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TextAppearance Clone() {
      return new TextAppearance(this);
    }

    /// <summary>Field number for the "FontIndex" field.</summary>
    public const int FontIndexFieldNumber = 1;
    private int fontIndex_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int FontIndex {
      get { return fontIndex_; }
      set {
        fontIndex_ = value;
      }
    }

    /// <summary>Field number for the "FontSize" field.</summary>
    public const int FontSizeFieldNumber = 2;
    private int fontSize_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int FontSize {
      get { return fontSize_; }
      set {
        fontSize_ = value;
      }
    }

    /// <summary>Field number for the "Red" field.</summary>
    public const int RedFieldNumber = 3;
    private double red_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double Red {
      get { return red_; }
      set {
        red_ = value;
      }
    }

    /// <summary>Field number for the "Green" field.</summary>
    public const int GreenFieldNumber = 4;
    private double green_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double Green {
      get { return green_; }
      set {
        green_ = value;
      }
    }

    /// <summary>Field number for the "Blue" field.</summary>
    public const int BlueFieldNumber = 5;
    private double blue_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double Blue {
      get { return blue_; }
      set {
        blue_ = value;
      }
    }

    /// <summary>Field number for the "IsGray" field.</summary>
    public const int IsGrayFieldNumber = 6;
    private bool isGray_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsGray {
      get { return isGray_; }
      set {
        isGray_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as TextAppearance);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(TextAppearance other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (FontIndex != other.FontIndex) return false;
      if (FontSize != other.FontSize) return false;
      // The bitwise comparer compares the raw 64-bit patterns, so a NaN equals a NaN with
      // identical bits, and 0.0 and -0.0 are unequal.
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(Red, other.Red)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(Green, other.Green)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(Blue, other.Blue)) return false;
      if (IsGray != other.IsGray) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (FontIndex != 0) hash ^= FontIndex.GetHashCode();
      if (FontSize != 0) hash ^= FontSize.GetHashCode();
      // -0.0 == 0D is true, so -0.0 is skipped here and hashes like 0.0; this still fits Equals,
      // because unequal values may share a hash.
      if (Red != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(Red);
      if (Green != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(Green);
      if (Blue != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(Blue);
      if (IsGray != false) hash ^= IsGray.GetHashCode();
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
      if (FontIndex != 0) {
        // Tag 13 is field 1 (8) with wire type 5, a fixed 32-bit value. SFixed32 always takes 4
        // bytes, so a negative value does not grow into a 10-byte varint.
        output.WriteRawTag(13);
        output.WriteSFixed32(FontIndex);
      }
      if (FontSize != 0) {
        output.WriteRawTag(21);
        output.WriteSFixed32(FontSize);
      }
      if (Red != 0D) {
        // Tag 25 is field 3 (24) with wire type 1, a fixed 64-bit value. Because -0.0 passes the
        // != 0D test as equal, it is not written and reads back as 0.0.
        output.WriteRawTag(25);
        output.WriteDouble(Red);
      }
      if (Green != 0D) {
        output.WriteRawTag(33);
        output.WriteDouble(Green);
      }
      if (Blue != 0D) {
        output.WriteRawTag(41);
        output.WriteDouble(Blue);
      }
      if (IsGray != false) {
        // Tag 48 is field 6 with wire type 0; the same number means MultiSelect in ChoiceState,
        // since tags are only meaningful within their own message.
        output.WriteRawTag(48);
        output.WriteBool(IsGray);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (FontIndex != 0) {
        // The fixed widths make the size independent of the value. With every field set, the total
        // is 2×(1+4) + 3×(1+8) + (1+1) = 39 bytes, plus any unknown fields.
        size += 1 + 4;
      }
      if (FontSize != 0) {
        size += 1 + 4;
      }
      if (Red != 0D) {
        size += 1 + 8;
      }
      if (Green != 0D) {
        size += 1 + 8;
      }
      if (Blue != 0D) {
        size += 1 + 8;
      }
      if (IsGray != false) {
        size += 1 + 1;
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(TextAppearance other) {
      if (other == null) {
        return;
      }
      if (other.FontIndex != 0) {
        FontIndex = other.FontIndex;
      }
      if (other.FontSize != 0) {
        FontSize = other.FontSize;
      }
      // Only non-zero values are copied, so a 0.0 in other cannot reset Red here. A NaN is copied,
      // because NaN != 0D is true.
      if (other.Red != 0D) {
        Red = other.Red;
      }
      if (other.Green != 0D) {
        Green = other.Green;
      }
      if (other.Blue != 0D) {
        Blue = other.Blue;
      }
      if (other.IsGray != false) {
        IsGray = other.IsGray;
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
      // ReadTag returns 0 at the end of input; when a field repeats, the value read last wins.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          // Each case matches one exact wire type. Field 1 sent as a varint (tag 8) would not
          // match this case and would go to _unknownFields instead of FontIndex.
          case 13: {
            FontIndex = input.ReadSFixed32();
            break;
          }
          case 21: {
            FontSize = input.ReadSFixed32();
            break;
          }
          case 25: {
            Red = input.ReadDouble();
            break;
          }
          case 33: {
            Green = input.ReadDouble();
            break;
          }
          case 41: {
            Blue = input.ReadDouble();
            break;
          }
          case 48: {
            IsGray = input.ReadBool();
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
