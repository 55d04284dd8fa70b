// Stand-in for the VSTO runtime (Microsoft.Office.Tools, Microsoft.Office.Tools.Outlook and
// Microsoft.VisualStudio.Tools.Applications.Runtime), which only Office with VSTO installed provides:
// the add-in base class with the calls the stand-in Outlook program makes through IStartup.
using System;
using System.ComponentModel;
using Microsoft.Office.Core;
using Microsoft.VisualStudio.Tools.Applications.Runtime;

namespace Microsoft.VisualStudio.Tools.Applications.Runtime
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class StartupObjectAttribute : Attribute
    {
        public StartupObjectAttribute(int order)
        {
        }
    }

    public interface ICachedDataHost
    {
        bool IsCacheInitialized { get; }
        void FillCachedData(object hostItem);
        void StartCaching(object hostItem, string memberName);
        void StopCaching(object hostItem, string memberName);
        bool IsCached(object hostItem, string memberName);
        bool NeedsFill(object hostItem, string memberName);
    }

    /// <summary>What the host calls on a loaded add-in, in this order.</summary>
    public interface IStartup
    {
        void Initialize();
        object RequestService(Guid serviceGuid);
        void FinishInitialization();
        void OnShutdown();
    }
}

namespace Microsoft.Office.Tools
{
    public interface IHostItemProvider
    {
    }

    public interface Factory
    {
        CustomTaskPaneCollection CreateCustomTaskPaneCollection(IServiceProvider serviceProvider, IHostItemProvider hostItemProvider,
            string primaryCookie, string identifier, object containerComponent);
    }

    /// <summary>
    /// This stub's collection holds no task panes: it has no Add, and BeginInit, EndInit and
    /// Dispose do nothing. VSTO's collection, by contrast, creates panes in Office windows and
    /// removes them on Dispose.
    /// </summary>
    public sealed class CustomTaskPaneCollection : IDisposable
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public void Dispose()
        {
        }
    }

    public abstract class AddInBase : ISupportInitialize, IStartup
    {
        private readonly IServiceProvider _serviceProvider;

        /// <summary>
        /// The factory, cookie and identifier are ignored here. Only the service provider is kept,
        /// and GetHostItem reads from it.
        /// </summary>
        protected AddInBase(Factory factory, IServiceProvider serviceProvider, string primaryCookie, string identifier)
        {
            _serviceProvider = serviceProvider;
        }

        public event EventHandler Startup;
        public event EventHandler Shutdown;

        /// <summary>No cached data in this host.</summary>
        protected ICachedDataHost DataHost => null;

        protected T GetHostItem<T>(Type type, string primaryCookie)
        {
            return (T)_serviceProvider.GetService(type);
        }

        protected virtual void Initialize()
        {
        }

        protected virtual void InitializeDataBindings()
        {
        }

        protected virtual void FinishInitialization()
        {
        }

        protected virtual IRibbonExtensibility CreateRibbonExtensibilityObject()
        {
            return null;
        }

        protected virtual void OnStartup()
        {
            Startup?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnShutdown()
        {
            Shutdown?.Invoke(this, EventArgs.Empty);
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        void IStartup.Initialize()
        {
            Initialize();
            InitializeDataBindings();
        }

        object IStartup.RequestService(Guid serviceGuid)
        {
            return serviceGuid == typeof(IRibbonExtensibility).GUID ? CreateRibbonExtensibilityObject() : null;
        }

        void IStartup.FinishInitialization()
        {
            FinishInitialization();
        }

        void IStartup.OnShutdown()
        {
            OnShutdown();
        }
    }
}

namespace Microsoft.Office.Tools.Outlook
{
    public interface Factory : Microsoft.Office.Tools.Factory
    {
    }

    public abstract class OutlookAddInBase : AddInBase
    {
        protected OutlookAddInBase(Factory factory, IServiceProvider serviceProvider, string primaryCookie, string identifier)
            : base(factory, serviceProvider, primaryCookie, identifier)
        {
        }
    }
}
