using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;

using ELNOVAN.Common.Management;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Shell.Dialogs;
using ELNOVAN.UI.Shell.ViewModels;
using Quartz;
using Quartz.Impl;

namespace ELNOVAN.UI.Shell.UserAlarms
{
    /// <summary>
    /// Holds the scheduler that looks for user alarms the logged-in user has not seen yet: once at
    /// login, then every few minutes. Each alarm is shown in its own dialog.
    /// </summary>
    public static class UserAlarmsRepository
    {
        private const int CheckIntervalMinutes = 10;

        private static IScheduler scheduler;

        public static async Task StartSchedulerAsync()
        {
            if (scheduler != null)
            {
                return;
            }

            scheduler = await new StdSchedulerFactory().GetScheduler();
            IJobDetail job = JobBuilder.Create<UserAlarmsJob>().WithIdentity(nameof(UserAlarmsJob)).Build();
            ITrigger trigger = TriggerBuilder.Create()
                .StartNow()
                .WithSimpleSchedule(s => s.WithIntervalInMinutes(CheckIntervalMinutes).RepeatForever())
                .Build();
            await scheduler.ScheduleJob(job, trigger);
            await scheduler.Start();
        }

        public static async Task StopSchedulerAsync()
        {
            if (scheduler != null)
            {
                await scheduler.Shutdown(false);
                scheduler = null;
            }
        }

        /// <summary>
        /// Shows the unseen alarms one after the other on the UI thread.
        /// </summary>
        public static async Task ShowNewUserAlarmsAsync()
        {
            if (SecurityUserCache.Current == null)
            {
                return;
            }

            var management = new ELNOVAN.CP.Management.Management();
            List<UserAlarm> userAlarms = await management.GetUserAlarmsByClientUserAsync(SecurityUserCache.Current);
            if (userAlarms == null)
            {
                return;
            }

            foreach (UserAlarm userAlarm in userAlarms)
            {
                await Application.Current.Dispatcher.InvokeAsync(() =>
                {
                    ShowUserAlarmDialog dialog = new ShowUserAlarmDialog();
                    dialog.DataContext = new ShowUserAlarmDialogViewModel(userAlarm, management);
                    dialog.Owner = Application.Current.MainWindow;
                    dialog.ShowDialog();
                });
            }
        }
    }

    /// <summary>
    /// One look for alarms; a run waits for the previous one, whose dialogs may still be open.
    /// </summary>
    [DisallowConcurrentExecution]
    public class UserAlarmsJob : IJob
    {
        public Task Execute(IJobExecutionContext context)
        {
            return UserAlarmsRepository.ShowNewUserAlarmsAsync();
        }
    }
}
