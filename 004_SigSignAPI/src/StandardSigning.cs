using Sig.DeviceAPI;
using Sig.PdfClient;
using System.Security.Cryptography;
using System.Threading.Tasks;
using LanguageExt;
using Sig.DeviceAPI.Wacom;
using static LanguageExt.Prelude;

namespace Sig.SignAPI
{
    internal class StandardSigning : Signing
    {
        // Логгер
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        private static HashAlgorithmName hashAlgoSha256 => HashAlgorithmName.SHA256;

        internal StandardSigning(IDriver driver, IClient client)
            : base(driver, client) { }

        public virtual async Task<bool> SignAsync(string signFieldName, FieldPosition signFieldPosition,
            SignatureInfo signatureInfo = null, Behaviour behaviour = null)
        {
            return await SignArgs.Of(signFieldName, signFieldPosition, signatureInfo, behaviour).MapAsync(SignAsync);
        }

        public virtual async Task<bool> SignAsync(SignArgs signArgs)
        {
            EventQueue.AddEvent($"SignAsync | Standard Sign | Started");
            
            // Stops any capture left running by an earlier call before a new one begins.
            cancelAction?.Invoke();

            signArgs.behaviour
                .Bind(b => b.rectangle)
                .IfSome(SetRectangle);

            // A Left result means the pad could not start capturing, so no wait or backup is
            // attempted.
            var startCaptureRes = DriverAdapter.StartStandardSign(Driver);
            if (startCaptureRes.IsLeft)
                return false;

            // The blocking wait runs on a worker thread so the caller's context is not held while
            // the pen is in use.
            var waitResult = await Task.Run(() => Signing.WaitFor(None, Some(Driver), signArgs.behaviour)).NoSync();

            // Get backup as soon as possible (the ones we are sure to obtain.)
            var backup = await Client.DownloadPdfAsync().NoSync();

            // Built once and shared, so a repeat reruns the same sign task rather than a fresh
            // one.
            var signTask = GetSignTask(signArgs);
            
            return await Signing.ContinueRepeatOrCancel(waitResult,
                    // Is used to switch between Repeat Signing or Cancelling or Finishing.
                    signTask,
                    // Tries to finish signing, with all it's behaviours.
                    GetFinishTask(signArgs),
                    // OnSuccess retry of GetSignProcess action. OnFailure switchesToCancel.
                    GetRepeatFromBackupTask(backup, signTask),
                    // Cancels for the given given signArgs#Behaviour.
                    () => DriverAdapter.StopCapture(Driver)
                )
                .NoSync();
        }
    }
}
