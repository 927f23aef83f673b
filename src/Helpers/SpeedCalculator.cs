/*
 * Tracks download speed over a sliding window of the latest 20 samples. Each GetSpeed call
 * enqueues a sample, keeps running byte and millisecond sums in step with the queue, and formats
 * their ratio as a per-second rate. Reset empties the queue and both sums together.
 */
using System;
using System.Collections;

namespace Fuddy.Helpers
{
    
    public class SpeedCalculator
    {
        public long TotalByteDownload = 0;
        public long TotalMillisecond = 0;
        private const int MAX_QUEUE = 20;
        Queue SpeedHistoryQueue = new Queue();

        public SpeedCalculator()
        {
        }

        //Return byte per seconds
        public String GetSpeed(long LatestByteDownload, long InMillisecond)
        {
            SpeedHistoryQueue.Enqueue(new SpeedHistory()
            {
                ByteDownload = LatestByteDownload,
                InMillisecond = InMillisecond
            });
            TotalByteDownload += LatestByteDownload;
            TotalMillisecond += InMillisecond;
            // When a 21st sample arrives, the oldest one leaves and its values are subtracted, so
            // the totals match the queued samples.
            if (SpeedHistoryQueue.Count > MAX_QUEUE)
            {
                SpeedHistory oldest = (SpeedHistory)SpeedHistoryQueue.Dequeue();
                TotalByteDownload -= oldest.ByteDownload;
                TotalMillisecond -= oldest.InMillisecond;
            }
            // Bytes times 1000 over milliseconds gives bytes per second, and no time yet gives 0.
            // For example, 2,000,000 bytes over 4,000 ms gives 500000, shown as "488.281 kB/s".
            return SizeHumanReadable(TotalMillisecond == 0 ? 0 : TotalByteDownload * 1000f / TotalMillisecond);
        }

        //Convert float to byte size and return human readable version
        String SizeHumanReadable(float size)
        {
            String[] units = new String[] { "byte", "kB", "MB", "GB", "TB" };
            int i = 0;
            // Divides by 1024 while the value is above 1024. Exactly 1024 stays "1024.000 byte/s",
            // while 1536 becomes "1.500 kB/s".
            while (size > 1024)
            {
                size = size / 1024;
                i++;
            }

            return size.ToString("F3") + " " + units[i] + "/s";
        }

        public void Reset()
        {
            // Clearing the queue and the totals together keeps the next rate from mixing in
            // earlier samples.
            SpeedHistoryQueue.Clear();
            TotalByteDownload = 0;
            TotalMillisecond = 0;
        }

    }

    public class SpeedHistory
    {
        public long ByteDownload { get; set; }
        public long InMillisecond { get; set; }
    }
}
