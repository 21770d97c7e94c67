// 替身：代替 SharpDevelop 插件核心 ICSharpCode.Core（命令、条件、日志、资源、属性、插件树、菜单服务），
// 只有本插件和宿主替身调用的成员。
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using System.Xml;

namespace ICSharpCode.Core
{
    public interface ICommand
    {
        object Owner { get; set; }
        void Run();
        event EventHandler OwnerChanged;
    }

    public abstract class AbstractCommand : ICommand
    {
        private object owner;
        public object Owner
        {
            get { return owner; }
            set { owner = value; if (OwnerChanged != null) OwnerChanged(this, EventArgs.Empty); }
        }
        public abstract void Run();
        public event EventHandler OwnerChanged;
    }

    public abstract class AbstractMenuCommand : AbstractCommand { }

    public interface IConditionEvaluator
    {
        bool IsValid(object caller, Condition condition);
    }

    /// <summary>.addin 中的 &lt;Condition name="…"&gt;，交给同名的条件求值器判断</summary>
    public class Condition
    {
        public Condition(string name) { Name = name; }
        public string Name { get; private set; }
        public bool IsValid(object caller) { return AddInTree.ConditionEvaluators[Name].IsValid(caller, this); }
    }

    /// <summary>
    /// This stub writes each message to the console with a level prefix, whereas the
    /// ICSharpCode.Core LoggingService passes messages to its log4net-based logger.
    /// </summary>
    public static class LoggingService
    {
        public static void Debug(object message) { Console.WriteLine("DEBUG " + message); }
        public static void Info(object message) { Console.WriteLine("INFO  " + message); }
    }

    /// <summary>
    /// Here ConfigDirectory is settable and has a fixed default under the application-data folder;
    /// in ICSharpCode.Core it is read-only and is set through PropertyService.InitializeService.
    /// </summary>
    public static class PropertyService
    {
        /// <summary>宿主的配置文件夹</summary>
        public static string ConfigDirectory { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "NetView");
    }

    public static class ResourceService
    {
        /// <summary>按资源名登记，重复登录时不再重复添加</summary>
        private static readonly Dictionary<string, ResourceManager> strings = new Dictionary<string, ResourceManager>();
        private static readonly Dictionary<string, ResourceManager> images = new Dictionary<string, ResourceManager>();
        private static string language = "zh-CN";

        public static event EventHandler LanguageChanged;

        public static string Language
        {
            get { return language; }
            set { language = value; if (LanguageChanged != null) LanguageChanged(null, EventArgs.Empty); }
        }

        public static void RegisterStrings(string baseResourceName, Assembly assembly) { strings[baseResourceName] = new ResourceManager(baseResourceName, assembly); }
        public static void RegisterImages(string baseResourceName, Assembly assembly) { images[baseResourceName] = new ResourceManager(baseResourceName, assembly); }

        /// <summary>找不到时返回键本身</summary>
        public static string GetString(string name)
        {
            foreach (ResourceManager manager in strings.Values)
            {
                string value = manager.GetString(name);
                if (value != null) return value;
            }
            return name;
        }

        public static Bitmap GetBitmap(string name)
        {
            foreach (ResourceManager manager in images.Values)
            {
                Bitmap bitmap = manager.GetObject(name) as Bitmap;
                if (bitmap != null) return bitmap;
            }
            throw new KeyNotFoundException("Bitmap resource not found: " + name);
        }
    }

    /// <summary>.addin 中路径下的一个节点（&lt;Class&gt;、&lt;MenuItem&gt;），带外层的条件</summary>
    public class Codon
    {
        private readonly XmlElement element;
        public Codon(XmlElement element, Condition condition) { this.element = element; Condition = condition; }
        public Condition Condition { get; private set; }
        public string this[string attribute] { get { return element.GetAttribute(attribute); } }
        public object BuildItem() { return AddInTree.CreateObject(this["class"]); }
    }

    /// <summary>插件树：读 .addin，加载其程序集，登记条件求值器和各路径的节点</summary>
    public static class AddInTree
    {
        public static readonly Dictionary<string, IConditionEvaluator> ConditionEvaluators = new Dictionary<string, IConditionEvaluator>();
        private static readonly Dictionary<string, List<Codon>> paths = new Dictionary<string, List<Codon>>();
        private static readonly List<Assembly> assemblies = new List<Assembly>();

        public static void Load(string addInFile)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(addInFile);
            foreach (XmlElement import in doc.SelectNodes("/AddIn/Runtime/Import"))
            {
                Assembly assembly = Assembly.LoadFrom(Path.Combine(Path.GetDirectoryName(Path.GetFullPath(addInFile)), import.GetAttribute("assembly")));
                assemblies.Add(assembly);
                foreach (XmlElement evaluator in import.SelectNodes("ConditionEvaluator"))
                    ConditionEvaluators[evaluator.GetAttribute("name")] = (IConditionEvaluator)assembly.CreateInstance(evaluator.GetAttribute("class"));
            }
            foreach (XmlElement path in doc.SelectNodes("/AddIn/Path"))
                AddCodons(path.GetAttribute("name"), path, null);
        }

        private static void AddCodons(string path, XmlElement parent, Condition condition)
        {
            foreach (XmlElement child in parent.SelectNodes("*"))
            {
                if (child.Name == "Condition")
                    AddCodons(path, child, new Condition(child.GetAttribute("name")));
                else
                    GetCodons(path).Add(new Codon(child, condition));
            }
        }

        public static List<Codon> GetCodons(string path)
        {
            if (!paths.ContainsKey(path))
                paths[path] = new List<Codon>();
            return paths[path];
        }

        /// <summary>
        /// This stub builds every codon under the path without evaluating its condition, and an
        /// unknown path gives an empty list; ICSharpCode.Core's BuildItems takes a caller, leaves
        /// out items whose condition fails, and throws TreePathNotFoundException for a missing
        /// path.
        /// </summary>
        public static List<T> BuildItems<T>(string path)
        {
            return GetCodons(path).ConvertAll(delegate(Codon codon) { return (T)codon.BuildItem(); });
        }

        internal static object CreateObject(string className)
        {
            foreach (Assembly assembly in assemblies)
                if (assembly.GetType(className) != null) return assembly.CreateInstance(className);
            throw new TypeLoadException("Class not found in the add-ins: " + className);
        }
    }

    /// <summary>&lt;MenuItem&gt; 生成的菜单项：条件不成立时禁用，点击时以 caller 为 Owner 运行其命令</summary>
    public class MenuCommand : ToolStripMenuItem
    {
        private readonly Codon codon;
        private readonly object caller;

        public MenuCommand(Codon codon, object caller) : base(codon["label"])
        {
            this.codon = codon;
            this.caller = caller;
        }

        public void UpdateStatus()
        {
            Enabled = codon.Condition == null || codon.Condition.IsValid(caller);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            ICommand command = (ICommand)codon.BuildItem();
            command.Owner = caller;
            command.Run();
        }
    }

    public static class MenuService
    {
        public static ToolStripItem[] CreateMenuItems(object caller, string addInTreePath)
        {
            return AddInTree.GetCodons(addInTreePath).ConvertAll(delegate(Codon codon) { return (ToolStripItem)new MenuCommand(codon, caller); }).ToArray();
        }

        public static ContextMenuStrip CreateContextMenu(object caller, string addInTreePath)
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            menu.Items.AddRange(CreateMenuItems(caller, addInTreePath));
            menu.Opening += delegate
            {
                foreach (MenuCommand item in menu.Items)
                    item.UpdateStatus();
            };
            return menu;
        }
    }
}
