/*
 * Loads and saves the current driver record in a SQLite table through an async connection. The
 * constructor opens the connection and blocks until the table exists. getDriverContext reads every
 * row and rebuilds the table when the read fails. setDriverContext empties the table and writes
 * TMSConnector.CurrentDriver. StatusMessage holds the outcome of the last call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SQLite;
using Evmetor.Android.Utility;

namespace Evmetor.Android.Model
{
    class DriverRepository
    {
        readonly SQLiteAsyncConnection conn;

        public string StatusMessage { get; set; }
        public DriverRepository(string dbPath)
        {
            conn = new SQLiteAsyncConnection(dbPath, false);
            // Wait() blocks the constructor until the table exists, so later calls can read it.
            conn.CreateTableAsync<Driver>().Wait();

            StatusMessage = string.Format("Table Type: {0}", conn.GetType());
        }

        public async Task<List<Driver>> getDriverContext()
        {
            List<Driver> drivers = new List<Driver>();
            StatusMessage = "getDriverContext() called...";
            bool needsMigration = false;
            try
            {
                drivers = await conn.Table<Driver>().ToListAsync();
            }
            catch (Exception)
            {
                // Any exception from the read is treated as a table that must be rebuilt, and its
                // rows are discarded.
                needsMigration = true;                
            }

            if (needsMigration)
            {
                await conn.DropTableAsync<Driver>();
                await conn.CreateTableAsync<Driver>();

                // The table was just recreated, so this returns an empty list.
                drivers = await conn.Table<Driver>().ToListAsync();
            }

            return drivers;
        }

		public async Task setDriverContext()
		{
			bool sqlEXHit = false;
			// Dropping and recreating first removes every earlier row, so the insert below adds
			// the table's one row.
			await conn.DropTableAsync<Driver>();
			await conn.CreateTableAsync<Driver>();

			try
			{
				var result = await conn.InsertAsync (TMSConnector.CurrentDriver);
				this.StatusMessage = "Save Result: " + result;
			}
			catch (SQLiteException ex)
			{
				sqlEXHit = true;
				this.StatusMessage = string.Format ("Exception: {0}", ex.Message);
			}
			if(sqlEXHit)
			{
				// UpdateAsync finds the row by the primary key Id.
				var result = await conn.UpdateAsync (TMSConnector.CurrentDriver);
				this.StatusMessage = "Save Result: " + result;
			}					
		}
    }
}
