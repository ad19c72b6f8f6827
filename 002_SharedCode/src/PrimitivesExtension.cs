/*
 * Converts byte sizes on long values using powers of 1024.
 */
namespace SharedCode
{
    public static class PrimitivesExtension
    {
        /// <summary>
        /// Integer division truncates, so 1536 bytes gives 1 kilobyte and 1023 gives 0.
        /// </summary>
        public static long BytesToKilobytes(this long bytes)
        {
            return (bytes / 1024);
        }

        public static long BytesToMegabytes(this long bytes)
        {
            return (bytes / 1024 / 1024);
        }

        public static long BytesToGigabytes(this long bytes)
        {
            return (bytes / 1024 / 1024 / 1024);
        }

        public static long KilobytesToBytes(this long kilobytes)
        {
            return (kilobytes * 1024);
        }
    }
}
