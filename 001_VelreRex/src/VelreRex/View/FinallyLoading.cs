/*
 * Holds one process-wide flag, false until something sets it.
 */
namespace VelreRex
{
    public static class FinallyLoading
    {
        public static bool isDisplayLifeonce;
    }
}
