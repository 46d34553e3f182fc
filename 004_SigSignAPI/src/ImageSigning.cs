/*
 * Image-based signing built on the Signing base. It first runs any pending cancel action and logs
 * an event. It then saves the current PDF as a backup and passes sign, finish, repeat-from-backup
 * and stop-capture steps to ContinueRepeatOrCancel, whose result it returns.
 */
using System;
using System.Threading.Tasks;
using NLog;
using Sig.DeviceAPI;
using Sig.PdfClient;

namespace Sig.SignAPI
{
    internal class ImageSigning : Signing
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        internal ImageSigning(IDriver driver, IClient client) :
            base(driver, client)
        {
        }

        /// <summary>
        /// SignArgs.Of turns a blank or whitespace field name into None, and the SignArgs overload
        /// runs only on a present value.
        /// </summary>
        public virtual async Task<bool> SignAsync(
            string signFieldName,
            FieldPosition signFieldPosition,
            SignatureInfo signatureInfo = null,
            Behaviour behaviour = null) =>
            await OptionAsyncExtensions.MapAsync(SignArgs.Of(signFieldName, signFieldPosition, signatureInfo, behaviour),
                SignAsync);

        public virtual async Task<bool> SignAsync(SignArgs signArgs)
        {
            cancelAction?.Invoke();
            EventQueue.AddEvent("SignAsync | No Signing Mode Exists");
            var waitResult = WaitResult.Of(true, true, true, ButtonKind.Right, false, false);
            var getRepeatTask = GetSignTask(signArgs);
            // The PDF is downloaded before signing starts, so the repeat step can begin again from
            // this unchanged copy.
            var backup = await Client.DownloadPdfAsync().NoSync();
            return await ContinueRepeatOrCancel(waitResult,
                getRepeatTask,
                GetFinishTask(signArgs),
                GetRepeatFromBackupTask(backup, getRepeatTask),
                () => DriverAdapter.StopCapture(Driver)).NoSync();
        }
    }
}
