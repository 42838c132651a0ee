using System;
using System.IO;
using Xamarin.Forms.Platform.Android;
using VKalkulator.Droid;
using VKalkulator.Views;
using SQLite;
using VKalkulator.Models;

namespace VKalkulator
{
    public class XamarinCanvasRenderer : ViewRenderer
    {
        public XamarinCanvasRenderer(Android.Content.Context context) : base(context) { }
        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.View> e)
        {
            base.OnElementChanged(e);
            // Element is null when the renderer is being detached, so there is nothing to wrap.
            if (Element == null) return;
            SetNativeControl(new XamarinCanvas(this.Resources.DisplayMetrics.Density, base.Context) { XamarinCanvasView = (XamarinCanvasView)Element });
            ((XamarinCanvasView)this.Element).RedrawCalled += new XamarinCanvasView.RedrawCalledHandler(Element_RedrawCalled);
        }
        void Element_RedrawCalled()
        {
            // Invalidate makes Android call the native control's draw pass later, on the UI
            // thread.
            Control?.Invalidate();
        }
    }
}

namespace VKalkulator
{
    public class AppDatabase
    {
        static AppDatabase()
        {
            var dbName = "VItemsSQLite.db3";
            var dbPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
            var dbFullPath = Path.Combine(dbPath, dbName);
            // Opening the connection creates the database file if it is absent, so the first
            // access to this class makes the file under the local application data folder.
            Database = new SQLite.SQLiteConnection(dbFullPath);
            // CreateTable adds tables that are missing and leaves existing ones and their rows in
            // place, so this is repeated safely on every start.
            Database.CreateTable<Item>();
            Database.CreateTable<MItem>();
        }

        public static SQLiteConnection Database
        {
            get;
            set;
        }
    }
}
