/*
 * Drives device LEDs through the native NLed calls in coredll.dll: it counts them, sets one on,
 * off or blinking, and runs a background thread that flashes LED 1 a set number of times.
 * Vibration and VibrationStop share the static LEDThread and vibCnt fields. The thread's finally
 * block turns LED 1 off and clears LEDThread when the thread ends or is aborted.
 */
using System;
using System.Threading;
using System.Runtime.InteropServices;

namespace nya
{
    class LED
    {
        private struct NLED_COUNT_INFO
        {
            public UInt32 cLeds;
        }

        /// <summary>
        /// Passed by reference to native code, so the field order and sizes must stay as they are.
        /// </summary>
        private struct NLED_SETTINGS_INFO
        {
            public UInt32 LedNum;
            public Int32 OffOnBlink;
            public Int64 TotalCycleTime;
            public Int64 OnTime;
            public Int64 OffTime;
            public Int32 MetaCycleOn;
            public Int32 MetaCycleOff;
        }

        private const uint NLED_COUNT_INFO_ID = 0;
        private const uint NLED_SETTINGS_INFO_ID = 2;

        [DllImport("coredll.dll", SetLastError = true)]
        private static extern bool
        NLedGetDeviceInfo(uint h, ref NLED_COUNT_INFO pOutput);

        [DllImport("coredll.dll", SetLastError = true)]
        private static extern bool
        NLedSetDevice(uint h, ref NLED_SETTINGS_INFO pOutput);

        // ------------------------------------------------------------------
        // LED の数を返します。
        //  戻り値 :数, エラー:0
        // ------------------------------------------------------------------
        public static int GetLedCount()
        {
            NLED_COUNT_INFO PLedCount = new NLED_COUNT_INFO();
            int led_number = 0;

            if (NLedGetDeviceInfo(NLED_COUNT_INFO_ID, ref PLedCount))
            {
                led_number = (int)PLedCount.cLeds;
            }

            return led_number;

        }

        // ------------------------------------------------------------------
        // LED のステータスを変更
        //   wLed   : LED No.
        //   wStatus: 0=off 1=on 2=blink
        // ------------------------------------------------------------------
        public static void SetLedStatus(int wLed, int wStatus)
        {
            NLED_SETTINGS_INFO Settings = new NLED_SETTINGS_INFO();

            Settings.LedNum = Convert.ToUInt32(wLed);
            // Convert.ToUInt16 throws OverflowException for a negative status or one above 65535.
            // The blink timings below are set for every status.
            Settings.OffOnBlink = Convert.ToUInt16(wStatus);
            Settings.OnTime = 1000000;
            Settings.OffTime = 500000;

            NLedSetDevice(NLED_SETTINGS_INFO_ID, ref Settings);

        }

        public static bool VibrationStop()
        {
            if (LEDThread != null)
            {
                LEDThread.Abort();
                // LED 1 is switched off here as well as in the thread's finally block.
                SetLedStatus(1, 0);
                return true;
            }
            return false;
        }

        public static void Vibration(int cnt)
        {
            // A running flash sequence is aborted before the new one starts.
            if (LEDThread != null) LEDThread.Abort();
            vibCnt = cnt;
            LEDThread = new Thread(VibrationM);
            LEDThread.Start();
        }



        private static Thread LEDThread;
        private static int vibCnt;
        private static void VibrationM()
        {
            try
            {
                // Runs at most 10 cycles of 1.5 s on and 1 s off. For example, cnt = 3 gives 3
                // cycles, about 7.5 s, while cnt = 25 stops after 10 cycles. A cnt of 0 or less
                // gives no cycles.
                for (int i = 0; vibCnt > 0 && i < 10; i++)
                {
                    SetLedStatus(1, 1);
                    Thread.Sleep(1500);
                    SetLedStatus(1, 0);
                    Thread.Sleep(1000);
                    vibCnt--;
                }
            }
            catch { }
            finally
            {
                SetLedStatus(1, 0);
                LEDThread = null;
            }
        }
    }
}
