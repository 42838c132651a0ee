/*
 * Opens a single SQLite connection to a file in the local application data folder, makes sure the
 * Item and MItem tables exist, and shares that connection through a static property.
 */
using System;
using System.IO;
using SQLite;
using VKalkulator.Models;

namespace VKalkulator
{
    public class AppDatabase
    {
        /// <summary>
        /// Runs once, before the class is first used, so Database is already set when any caller
        /// first reads it.
        /// </summary>
        static AppDatabase()
        {
            var dbName = "VItemsSQLite.db3";
            var dbPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
            var dbFullPath = Path.Combine(dbPath, dbName);
            Database = new SQLite.SQLiteConnection(dbFullPath);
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
