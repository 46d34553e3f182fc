/*
 * Holds five boolean flags and an optional RadioState sub-message as a protocol buffer message,
 * and converts it to and from the binary wire format. Writing goes from WriteTo through
 * WriteRawMessage into InternalWriteTo. Reading goes from MergeFrom(CodedInputStream) or Parser
 * through ReadRawMessage into InternalMergeFrom. CalculateSize must agree byte for byte with what
 * InternalWriteTo emits. A false flag or a null RadioState counts as unset, so it is skipped on
 * the wire, in hashing and in merging, and MergeFrom can never turn a true flag back to false.
 * Fields this class does not recognize are kept in _unknownFields and written back out after the
 * known ones.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Com.So.PdfService {

  #region Messages
  public sealed class ButtonFlags : pb::IMessage<ButtonFlags>, pb::IBufferMessage {
    /// <summary>
    /// The factory yields an empty instance, which parsing then fills through InternalMergeFrom.
    /// </summary>
    private static readonly pb::MessageParser<ButtonFlags> _parser = new pb::MessageParser<ButtonFlags>(() => new ButtonFlags());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ButtonFlags> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 24 is this message's position in the message list of the PdfServiceReflection file
      // descriptor, and the two must stay in step.
      get { return global::Com.So.PdfService.PdfServiceReflection.Descriptor.MessageTypes[24]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ButtonFlags() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ButtonFlags(ButtonFlags other) : this() {
      noToggleToOff_ = other.noToggleToOff_;
      radio_ = other.radio_;
      pushButton_ = other.pushButton_;
      radiosInUnison_ = other.radiosInUnison_;
      checked_ = other.checked_;
      RadioState = other.radioState_ != null ? other.RadioState.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ButtonFlags Clone() {
      return new ButtonFlags(this);
    }

    /// <summary>Field number for the "NoToggleToOff" field.</summary>
    public const int NoToggleToOffFieldNumber = 1;
    private bool noToggleToOff_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool NoToggleToOff {
      get { return noToggleToOff_; }
      set {
        noToggleToOff_ = value;
      }
    }

    /// <summary>Field number for the "radio" field.</summary>
    public const int RadioFieldNumber = 2;
    private bool radio_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Radio {
      get { return radio_; }
      set {
        radio_ = value;
      }
    }

    /// <summary>Field number for the "pushButton" field.</summary>
    public const int PushButtonFieldNumber = 3;
    private bool pushButton_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool PushButton {
      get { return pushButton_; }
      set {
        pushButton_ = value;
      }
    }

    /// <summary>Field number for the "radiosInUnison" field.</summary>
    public const int RadiosInUnisonFieldNumber = 4;
    private bool radiosInUnison_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool RadiosInUnison {
      get { return radiosInUnison_; }
      set {
        radiosInUnison_ = value;
      }
    }

    /// <summary>Field number for the "checked" field.</summary>
    public const int CheckedFieldNumber = 5;
    private bool checked_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Checked {
      get { return checked_; }
      set {
        checked_ = value;
      }
    }

    /// <summary>Field number for the "RadioState" field.</summary>
    public const int RadioStateFieldNumber = 6;
    private global::Com.So.PdfService.RadioState radioState_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Com.So.PdfService.RadioState RadioState {
      get { return radioState_; }
      set {
        radioState_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // When other is not a ButtonFlags, the `as` cast yields null, and the typed overload returns
      // false for null.
      return Equals(other as ButtonFlags);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ButtonFlags other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (NoToggleToOff != other.NoToggleToOff) return false;
      if (Radio != other.Radio) return false;
      if (PushButton != other.PushButton) return false;
      if (RadiosInUnison != other.RadiosInUnison) return false;
      if (Checked != other.Checked) return false;
      // object.Equals treats two null sub-messages as equal and a single null as unequal;
      // otherwise it defers to RadioState.Equals.
      if (!object.Equals(RadioState, other.RadioState)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Unset fields are skipped, so an instance with no flags, no sub-message and no unknown
      // fields hashes to 1.
      int hash = 1;
      if (NoToggleToOff != false) hash ^= NoToggleToOff.GetHashCode();
      if (Radio != false) hash ^= Radio.GetHashCode();
      if (PushButton != false) hash ^= PushButton.GetHashCode();
      if (RadiosInUnison != false) hash ^= RadiosInUnison.GetHashCode();
      if (Checked != false) hash ^= Checked.GetHashCode();
      if (radioState_ != null) hash ^= RadioState.GetHashCode();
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
      if (NoToggleToOff != false) {
        // A tag is the field number shifted left three bits, ORed with the wire type. Field 1 as a
        // varint (type 0) gives 8, and fields 2 to 5 follow as 16, 24, 32 and 40.
        output.WriteRawTag(8);
        output.WriteBool(NoToggleToOff);
      }
      if (Radio != false) {
        output.WriteRawTag(16);
        output.WriteBool(Radio);
      }
      if (PushButton != false) {
        output.WriteRawTag(24);
        output.WriteBool(PushButton);
      }
      if (RadiosInUnison != false) {
        output.WriteRawTag(32);
        output.WriteBool(RadiosInUnison);
      }
      if (Checked != false) {
        output.WriteRawTag(40);
        output.WriteBool(Checked);
      }
      if (radioState_ != null) {
        // Tag 50 is field 6 (48) with wire type 2, which is length-delimited; WriteMessage puts
        // the sub-message's byte length before its contents.
        output.WriteRawTag(50);
        output.WriteMessage(RadioState);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (NoToggleToOff != false) {
        // Each true flag costs one tag byte plus one varint byte; with all five set, the flags
        // take 10 bytes before RadioState is counted.
        size += 1 + 1;
      }
      if (Radio != false) {
        size += 1 + 1;
      }
      if (PushButton != false) {
        size += 1 + 1;
      }
      if (RadiosInUnison != false) {
        size += 1 + 1;
      }
      if (Checked != false) {
        size += 1 + 1;
      }
      if (radioState_ != null) {
        // ComputeMessageSize counts the length prefix plus the sub-message's own bytes, and the
        // leading 1 is the tag byte for 50.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(RadioState);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ButtonFlags other) {
      if (other == null) {
        return;
      }
      // Only true values are copied over, because false is indistinguishable from unset, so
      // merging cannot clear a flag already set here.
      if (other.NoToggleToOff != false) {
        NoToggleToOff = other.NoToggleToOff;
      }
      if (other.Radio != false) {
        Radio = other.Radio;
      }
      if (other.PushButton != false) {
        PushButton = other.PushButton;
      }
      if (other.RadiosInUnison != false) {
        RadiosInUnison = other.RadiosInUnison;
      }
      if (other.Checked != false) {
        Checked = other.Checked;
      }
      if (other.radioState_ != null) {
        // The incoming sub-message is merged into the existing one rather than replacing it, and
        // an empty RadioState is created first when none exists.
        if (radioState_ == null) {
          RadioState = new global::Com.So.PdfService.RadioState();
        }
        RadioState.MergeFrom(other.RadioState);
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
      // ReadTag returns 0 at the end of this message's input, which ends the loop. Fields may
      // arrive in any order, and a repeated scalar field keeps the last value read.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag not matched below lands here and is stored as unknown. This includes a known
            // field number sent with a different wire type, such as 9 for field 1.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            NoToggleToOff = input.ReadBool();
            break;
          }
          case 16: {
            Radio = input.ReadBool();
            break;
          }
          case 24: {
            PushButton = input.ReadBool();
            break;
          }
          case 32: {
            RadiosInUnison = input.ReadBool();
            break;
          }
          case 40: {
            Checked = input.ReadBool();
            break;
          }
          case 50: {
            // A second occurrence of tag 50 merges into the RadioState already built instead of
            // discarding it.
            if (radioState_ == null) {
              RadioState = new global::Com.So.PdfService.RadioState();
            }
            input.ReadMessage(RadioState);
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
