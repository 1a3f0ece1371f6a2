/*
 * Starts a Windows Forms application and binds delegate fields from metadata tokens. Main first
 * makes sure embedded resources are loaded, then ends any other running process whose name matches
 * this one after suffix trimming. It then records the executable and application-data paths, loads
 * configuration, applies visual styles and runs Form1 until it closes, logging startup and any
 * escaping exception. DelegateBinder caches the manifest module of a resolved type's assembly
 * once, and WireFieldDelegates uses it to fill each public field of another type with a delegate
 * for the method on the same metadata row.
 */
using System;
using System.Windows.Forms;
using OCR340Library;
using GlobalParams;
using System.Reflection;
using System.Diagnostics;
using OCR3_4;
using Resources;
using EmbeddedResources;
using Bootstrap;
using ModuleHandles;

namespace Launcher
{
    static class Bootstrapper
    {
                //主函数
        [STAThread]
        static void Main(string[] o)
        {
            Form1 y = null;
            // The static constructor has already run this call once before Main starts, so this is
            // a second call.
            EmbeddedResourceLoader.EnsureInitialized();

            try
            {
                Process a = Process.GetCurrentProcess();    //当前进程

                #region     Check Processs
                // This runs before any configuration or UI work, so a matching earlier instance is
                // ended before this one opens its own form.
                RunCheck(a);
                #endregion


                GlobalStatic.AppStartFile = Application.ExecutablePath;
                GlobalStatic.AppData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                ConfigInfo.IsSave = false;
                ConfigInfo.InitalParm();


                Application.EnableVisualStyles();


                // This must come before any window is created, which is why Form1 is only built
                // afterwards.
                Application.SetCompatibleTextRenderingDefault(false);
                ProgramStartup.NoOperation();

                y = new Form1();
                LogFile.WriteLog(StringLookup.PTLUGt6vO(154));

                // This blocks until the form closes, and an exception that escapes it is logged by
                // the catch below.
                Application.Run(y);
            }
            catch (Exception ex)
            {
                LogFile.WriteLog(StringLookup.PTLUGt6vO(216), ex);
            }
        }

        static void RunCheck(object o)
        {
            #region	Check Healthy
            var y = ((Process)o).ProcessName.ToLower();//获取当前进程名（小写）
            // The name is trimmed of a four-character suffix and then a seven-character one when
            // it ends with the looked-up strings, so names that differ only by those endings
            // compare equal.
            if (y.EndsWith((string)StringLookup.PTLUGt6vO(246)))
            {
                y = y.Substring(0, y.Length - 4);
            }
            if (y.EndsWith((string)StringLookup.PTLUGt6vO(258)))
            {
                y = y.Substring(0, y.Length - 7);
            }
            Process[] x = Process.GetProcesses();//得到当前运行的进程
            foreach (var item in x)
            {
                try
                {
                    // The finally still disposes every enumerated process, including those skipped
                    // with continue.
                    if (item.StartInfo == null)
                        continue;

                    var z = (string)item.ProcessName;//res.ProcessName为进程名字


                    z = z.ToLower();                    //转换小写
                    if (z.EndsWith((string)StringLookup.PTLUGt6vO(246)))
                    {
                        z = z.Substring(0, z.Length - 4);
                    }
                    if (z.EndsWith((string)StringLookup.PTLUGt6vO(258)))
                    {
                        z = z.Substring(0, z.Length - 7);
                    }

                    if (z != y)//判断进程名是否与自身相同
                        continue;
                    if (item.Id == ((Process)o).Id)//跳过自身进程
                        continue;
                    try
                    {
                        // Failures such as denied access or a process that has already exited are
                        // ignored, and the loop moves on to the next process.
                        item.Kill();//结束同名的其他实例
                    }
                    catch
                    {

                    }
                }

                finally
                {
                    item.Dispose();//释放所有资源
                }
            }
        }
    #endregion

        static Bootstrapper()
        {
            InitializeDependencies();
        }

        internal static void InitializeDependencies()
        {
            EmbeddedResourceLoader.EnsureInitialized();
        }
    }
}

namespace Reflection2
{
    internal partial class DelegateBinder
    {
        internal static object CoreModule;    //当前程序集的主模块

        public DelegateBinder()
        {
            EnsureInitialized();
            Ej3eKy1kLJye0ciwYFu(this);
        }

        static DelegateBinder()
        {
            EnsureInitialized();
            //获取类型所在程序集的主模块
            CoreModule = System.Type.GetTypeFromHandle(MetadataResolver.GetTypeHandle(33554444)).Assembly.ManifestModule;
        }


        /// <summary>
        /// Each static field of the resolved type receives a delegate of its own type, bound to the
        /// method whose row in the method table is the field's row.
        /// </summary>
        internal static void WireFieldDelegates(int typemdt)
        {
            System.Reflection.Module module = (System.Reflection.Module)CoreModule;
            // 33554432 is 0x02000000, the TypeDef table prefix, so typemdt is a row number; row 5
            // gives token 0x02000005.
            System.Type delegateType = module.ResolveType(33554432 + typemdt);

            // GetFields returns only public fields, and SetValue with a null target below needs
            // each of them to be static.
            System.Reflection.FieldInfo[] fields = delegateType.GetFields();
            for (int index = 0; index < fields.Length; index++)
            {
                System.Reflection.FieldInfo field = fields[index];
                // Masking keeps the row of the field token and adding 0x06000000 turns it into a
                // MethodDef token; field 0x04000007 resolves method 0x06000007.
                System.Reflection.MethodInfo method = (System.Reflection.MethodInfo)module.ResolveMethod((field.MetadataToken & 0x00FFFFFF) + 0x06000000);
                // CreateDelegate throws if the method's signature does not fit the field's
                // delegate type, and the loop then stops partway.
                field.SetValue(null, System.Delegate.CreateDelegate(field.FieldType, method));
            }


        }

        internal static void EnsureInitialized()
        {
            ProgramStartup.NoOperation();
        }

        internal delegate void ValueSetHandler(object o);
    }
}
