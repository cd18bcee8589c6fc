using MelmeZo.Events;
using MelmeZo.Events.EventArgs;
using MelmeZo.Services;
using Microsoft.Toolkit.Uwp.Notifications;

namespace MelmeZo.ViewModels.Impl
    {
    /// <summary>
    /// Turns every notification event from the service into a short toast.
    /// </summary>
    public class NotificationViewModel : INotificationViewModel, IDisposable
        {
        #region Fields
        private readonly IDeviceContextService deviceContextService;
        #endregion

        #region Constructors
        public NotificationViewModel(IDeviceContextService deviceContextService)
            {
            this.deviceContextService = deviceContextService;
            // The subscription keeps this instance reachable from the service until Dispose
            // removes it; the finalizer's unsubscribe cannot run before that.
            this.deviceContextService.NotificationEvent.NotificationHandler += this.OnNotify;
            }

        ~NotificationViewModel()
            {
            this.deviceContextService.NotificationEvent.NotificationHandler -= this.OnNotify;
            }

        /// <summary>
        /// Stops the toasts of an instance that is discarded.
        /// </summary>
        public void Dispose()
            {
            this.deviceContextService.NotificationEvent.NotificationHandler -= this.OnNotify;
            }
        #endregion

        #region Methods
        /// <summary>
        /// Every toast carries the fixed title line plus the event's message.
        /// </summary>
        public void OnNotify(object? sender, NotificationArgs args)
            {
            new ToastContentBuilder()
                .AddText("Draridex")
                .AddText(args.Message)
                .SetToastDuration(ToastDuration.Short)
                .SetBackgroundActivation()
                .Show();                         // Actually show the toast 
            }
        #endregion
        }
    }
