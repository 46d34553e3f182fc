/*
 * Immutable bundle of signing arguments, with a field name and optional position, signature info
 * and behaviour. The only way to create one is through Of, which returns None when the name is
 * null, empty or whitespace. The second overload turns null arguments into None with Optional and
 * then forwards to the first.
 */
using LanguageExt;
using NLog;
using Sig.PdfClient;
using static LanguageExt.Prelude;

namespace Sig.SignAPI
{
    internal class SignArgs
    {
        internal readonly string signFieldName;
        internal readonly Option<FieldPosition> signFieldPosition;
        internal readonly Option<SignatureInfo> signatureInfos;
        internal readonly Option<Behaviour> behaviour;

        /// <summary>
        /// Private, so every instance has passed the field-name check in Of.
        /// </summary>
        private SignArgs(
            string signFieldName,
            Option<FieldPosition> signFieldPosition,
            Option<SignatureInfo> signatureInfos,
            Option<Behaviour> behaviours)
        {
            this.signFieldName = signFieldName;
            this.signFieldPosition = signFieldPosition;
            this.signatureInfos = signatureInfos;
            this.behaviour = behaviours;
        }

        internal static Option<SignArgs> Of(
            string signFieldName,
            Option<FieldPosition> signFieldPosition,
            Option<SignatureInfo> signatureInfos, 
            Option<Behaviour> behaviour)
        {
            return !string.IsNullOrWhiteSpace(signFieldName)
                ? new SignArgs(signFieldName, signFieldPosition, signatureInfos, behaviour)
                : None;
        }

        /// <summary>
        /// Optional maps each null to None, so callers can pass plain nulls for anything they leave
        /// out.
        /// </summary>
        internal static Option<SignArgs> Of(
            string signFieldName,
            FieldPosition signFieldPosition,
            SignatureInfo signatureInfo,
            Behaviour behaviour)
        {
            return Of(signFieldName, Optional(signFieldPosition), Optional(signatureInfo), Optional(behaviour));
        }
    }
}
