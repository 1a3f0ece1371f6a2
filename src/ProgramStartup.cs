/*
 * One static method with an empty body; calling it does nothing.
 */
namespace Bootstrap
{
    public static class ProgramStartup
    {
        public static void NoOperation()
        {
        }
    }
}
