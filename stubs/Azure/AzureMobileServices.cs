// Stand-in for the Azure Mobile Services client and its table service, which are not rebuilt:
// written from its callers, a table kept as JSON in the file at AzureMobileServices.path (by
// default leaderboard.json in the system's temp folder), so that its rows outlive a run; deleting
// the file empties the leaderboard. Rows are copies read from the file, so a caller's change
// reaches the table only through Insert or Update.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace Bitrave.Azure {
	public class AzureResponse<T> {
		public T ResponseData;
	}

	public class AzureMobileServices {
		public static string path = Path.Combine(Path.GetTempPath(), "leaderboard.json");
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		public AzureMobileServices(string endpoint, string applicationKey) {
		}
		public void Where<T>(Func<T, bool> predicate, Action<AzureResponse<List<T>>> callback) {
			callback(new AzureResponse<List<T>> { ResponseData = Read<T>().FindAll(row => predicate(row)) });
		}
		public void Insert<T>(T item) {
			List<T> table = Read<T>();
			typeof(T).GetField("Id").SetValue(item, Guid.NewGuid().ToString());
			table.Add(item);
			File.WriteAllText(path, JsonSerializer.Serialize(table, options));
		}
		public void Update<T>(T item) {
			FieldInfo id = typeof(T).GetField("Id");
			List<T> table = Read<T>();
			int index = table.FindIndex(row => Equals(id.GetValue(row), id.GetValue(item)));
			if (index >= 0) {
				table[index] = item;
				File.WriteAllText(path, JsonSerializer.Serialize(table, options));
			}
		}

		static List<T> Read<T>() {
			return File.Exists(path) ? JsonSerializer.Deserialize<List<T>>(File.ReadAllText(path), options) : new List<T>();
		}
	}
}
