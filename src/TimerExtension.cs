/*
 * Wraps a System.Timers.Timer so that one handler fires either periodically or once. Initialize
 * creates the timer, so it must precede Start and Stop, and calling it again replaces the previous
 * timer.
 */
using System.Timers;

namespace RalleRio
{
    class TimerExtension
    {
        public enum TimerMode
        {
            OneShot,
            Periodic
        }

        private TimerMode _mode = TimerMode.Periodic;

        private Timer _timer;
        private ElapsedEventHandler CurrentHandler { get; set; }
        private ElapsedEventHandler InternalHandler { get; set; }
        private int Interval { get; set; }

        private void Trigger(object sender, ElapsedEventArgs e)
        {
            // Handlers receive this wrapper, not the inner Timer, as sender.
            CurrentHandler(this, e);
        }

        public void Initialize(ElapsedEventHandler handler, int interval, TimerMode mode = TimerMode.Periodic)
        {
            _mode = mode;

            Interval = interval;
            // Init builds the timer from Interval, so Interval is set first.
            Init();
            CurrentHandler = handler;
            _timer.Elapsed += new ElapsedEventHandler(Trigger);
        }

        private void Init()
        {
            if (_timer != null)
            {
                _timer.Stop();
                _timer.Dispose();
                _timer.Elapsed -= new ElapsedEventHandler(Trigger);
            }

            _timer = new Timer(Interval);
        }

        public void Start()
        {
            // This is set on each Start so the mode from Initialize applies, and false makes the
            // timer fire once.
            _timer.AutoReset = _mode == TimerMode.Periodic;
            _timer.Start();
        }

        public void Stop()
        {
            _timer.Stop();
        }
    }
}
