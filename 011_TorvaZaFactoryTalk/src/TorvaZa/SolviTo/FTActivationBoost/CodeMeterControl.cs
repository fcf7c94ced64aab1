/*
 * Restarts the CodeMeter service on a background thread by stopping it and then starting it again,
 * within roughly five seconds in total. RestartAsync uses threadCount as a flag so that at most
 * one restart runs at a time. Restart clears that flag when it finishes.
 */
using System;
using System.ServiceProcess;
using System.Threading;

namespace TorvaZa.FactoryTalk.FTActivationBoost
{
   class CodeMeterControl : ICodeMeterControl
   {
      ITrace  tracer;
      Thread  worker;
      long    threadCount;

      const string  CodeMeterServiceName = "CodeMeter.exe";

      public CodeMeterControl
      (
         ITrace tracer
      )
      {  
         this.tracer = tracer;
      }

      public void RestartAsync()
      {
         // Only the caller that moves threadCount from 0 to 1 starts a worker. Calls made while a
         // restart is running are dropped, not queued.
         if (Interlocked.CompareExchange(ref threadCount, 1, 0) == 0)
         {
            worker = new Thread(Restart);
            // Because it is a background thread, it does not keep the process alive if the process
            // exits during a restart.
            worker.IsBackground = true;

            worker.Start();
         }
      }

      void Restart()
      {
         int   stopTimeout = 0;
         int  startTimeout = 0;
         int    ticksStart = 0;

         tracer.Trace("CodeMeterControl.Restart called");

         using (ServiceController controller = new ServiceController(CodeMeterServiceName))
         {
            ticksStart = Environment.TickCount;

            // A failed or timed-out stop is only traced, and the start is still attempted.
            try
            {
               controller.Stop();
               controller.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromMilliseconds(5000));
            }
            catch (Exception ex)
            {
               string exceptionMessage;
               // Prefers the inner exception's message when one exists, otherwise uses the outer
               // message.
               if (ex.InnerException != null)
               {
                  exceptionMessage = ex.InnerException.Message;
               }
               else 
               {
                  exceptionMessage = ex.Message;
               }
               tracer.Trace("CodeMeterControl.Restart exception stopping {0}: {1}", CodeMeterServiceName, exceptionMessage);
            }

            try
            {
               stopTimeout = Environment.TickCount - ticksStart;

               // The start gets what remains of a 5000 ms budget, but never less than 2000 ms. A
               // stop taking 1200 ms leaves 3800 ms, and a stop taking 4500 ms gives 2000 ms.
               startTimeout = Math.Max(2000, 5000 - stopTimeout);

               controller.Start();
               controller.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromMilliseconds(startTimeout));
            }
            catch (Exception ex)
            {
               string exceptionMessage;
               if (ex.InnerException != null)
               {
                  exceptionMessage = ex.InnerException.Message;
               }
               else
               {
                  exceptionMessage = ex.Message;
               }
               tracer.Trace("CodeMeterControl.Restart exception starting {0}: {1}", CodeMeterServiceName, exceptionMessage);
            }
         }

         // Clears the flag so the next RestartAsync call can start a new worker.
         Interlocked.Exchange(ref threadCount, 0);
      }
   }
}
