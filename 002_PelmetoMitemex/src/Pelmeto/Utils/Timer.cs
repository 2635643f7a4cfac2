/*
 * Runs a callback repeatedly, or once, after a fixed delay: Start launches an async loop that
 * waits the interval, checks the running flag, then invokes the tick; Stop clears the flag,
 * cancels the pending wait and swaps in a fresh token so a later Start works.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using static Android.Views.View;

namespace Pelmeto.Utils
{
    public class Timer
    {
        public Timer(TimeSpan interval, Action tick, bool runOnce = false)
        {
            this.interval = interval;
            this.tick = tick;
            this.runOnce = runOnce;
            cts = new CancellationTokenSource();
        }
        bool timerRunning;
        TimeSpan interval;
        Action tick;
        bool runOnce;
        CancellationTokenSource cts;

        public Timer Start()
        {
            // A second Start while running does not launch another loop.
            if (!timerRunning)
            {
                timerRunning = true;
                RunTimer();
            }
            return this;
        }

        /// <summary>
        /// The loop reads interval on each pass, so a running timer picks up the new value at its
        /// next wait.
        /// </summary>
        public Timer Start(TimeSpan newInterval)
        {
            interval = newInterval;
            return Start();
        }

        public void Stop()
        {
            timerRunning = false;
            if (cts!=null) {
                cts.Cancel();
                cts.Dispose();
            }
            cts = new CancellationTokenSource();
        }

        async Task RunTimer()
        {
            while (timerRunning)
            {
                await Task.Delay(interval, cts.Token);
                if (!timerRunning)
                    break;
                tick.Invoke();
                if (runOnce)
                    Stop();
            }
        }
    }
}
