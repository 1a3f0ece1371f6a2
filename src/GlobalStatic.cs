/*
 * Two shared path fields; ConfigInfo combines them to locate its settings folder.
 */
namespace GlobalParams
{
    public static class GlobalStatic
    {
        public static string AppStartFile;  //程序文件
        public static string AppData;       //用户应用数据目录
    }
}
