using MelmeZo.Events;
using MelmeZo.Events.EventArgs;
using MelmeZo.Services;
using Microsoft.Toolkit.Uwp.Notifications;

namespace MelmeZo.ViewModels.Impl
    {
    /// <summary>
    /// Turns every notification event from the service into a short toast.
    /// </summary>
    public class NotificationViewModel : INotificationViewModel
        {
        #region Fields
        private readonly IDeviceContextService deviceContextService;
        #endregion

        #region Constructors
        public NotificationViewModel(IDeviceContextService deviceContextService)
            {
            this.deviceContextService = deviceContextService;
            // The subscription keeps this instance reachable from the service, so the finalizer's
            // unsubscribe cannot run while the service lives.
            this.deviceContextService.NotificationEvent.NotificationHandler += this.OnNotify;
            }

        ~NotificationViewModel()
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
