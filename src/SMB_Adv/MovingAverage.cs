/*
 * Keeps the last samples in a fixed-size ring and averages the stored ones.
 */
namespace SMB_Adv
{
    /// <summary>
    /// Mean of the last samples added, at most size of them.
    /// </summary>
    public class MovingAverage
    {
        private readonly float[] samples;
        private int next;
        private int count;

        public MovingAverage(int size)
        {
            // A size of zero makes Add throw, because next wraps modulo the array length.
            samples = new float[size];
        }

        public float Mean
        {
            get
            {
                if (count == 0)
                    return 0f;

                float sum = 0f;
                // Until the ring fills, only slots 0 to count-1 are written. For example, with
                // size 3 and adds of 1, 2, 3, 4, the array is [4,2,3] and Mean is 3.
                for (int i = 0; i < count; i++)
                    sum += samples[i];
                return sum / count;
            }
        }

        public void Add(float value)
        {
            samples[next] = value;
            next = (next + 1) % samples.Length;
            if (count < samples.Length)
                count++;
        }
    }
}
