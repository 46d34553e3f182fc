/*
 * Immutable record of how a wait during signing ended. It notes whether signing started, finished
 * or timed out, which device button was pressed, whether a UI click occurred, and whether the wait
 * itself succeeded. Instances are made only through Of, which passes its arguments straight to the
 * private constructor.
 */
using LanguageExt;
using Sig.DeviceAPI;
using System.Diagnostics.CodeAnalysis;
using static LanguageExt.Option<Sig.DeviceAPI.ButtonKind>;

namespace Sig.SignAPI
{
    [ExcludeFromCodeCoverage]
    internal readonly struct WaitResult
    {
        internal readonly bool signStarted;
        internal readonly bool signFinished;
        internal readonly bool signHasTimedOut;

        /// <summary>
        /// None when no device button is reported for this wait.
        /// </summary>
        internal readonly Option<ButtonKind> buttonKind;
        
        internal readonly bool uiClick;
        
        /// <summary>
        /// Kept separate from the sign flags, so a wait can succeed without signing having
        /// finished.
        /// </summary>
        internal readonly bool waitSuccess;

        private WaitResult(bool signStarted,
            bool signFinished,
            bool signHasTimedOut,
            Option<ButtonKind> buttonKind,
            bool uiClick,
            bool waitSuccess)
        {
            this.signStarted = signStarted;
            this.signFinished = signFinished;
            this.signHasTimedOut = signHasTimedOut;
            this.buttonKind = buttonKind;
            this.uiClick = uiClick;
            this.waitSuccess = waitSuccess;
        }

        internal static WaitResult Of(bool signStarted, 
            bool signFinished, 
            bool signHasTimedOut, 
            Option<ButtonKind> buttonKind,
            bool uiClick,
            bool waitSuccess) => new WaitResult(signStarted, signFinished, signHasTimedOut, buttonKind, uiClick, waitSuccess);
    }
}
