// Stand-in for the Azure Mobile Services client and its table service, which are not rebuilt:
// written from its callers, an in-memory table per item type for the life of the process. Rows
// are copies, so a caller's change reaches the table only through Insert or Update.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Bitrave.Azure {
	public class AzureResponse<T> {
		public T ResponseData;
	}

	public class AzureMobileServices {
		static readonly Dictionary<Type, List<object>> tables = new Dictionary<Type, List<object>>();
		static int lastId;

		public AzureMobileServices(string endpoint, string applicationKey) {
		}
		public void Where<T>(Func<T, bool> predicate, Action<AzureResponse<List<T>>> callback) {
			List<T> rows = new List<T>();
			foreach (T row in Table<T>()) {
				if (predicate(row)) {
					rows.Add(Copy(row));
				}
			}
			callback(new AzureResponse<List<T>> { ResponseData = rows });
		}
		public void Insert<T>(T item) {
			typeof(T).GetField("Id").SetValue(item, (++lastId).ToString());
			Table<T>().Add(Copy(item));
		}
		public void Update<T>(T item) {
			FieldInfo id = typeof(T).GetField("Id");
			List<object> table = Table<T>();
			int index = table.FindIndex(row => Equals(id.GetValue(row), id.GetValue(item)));
			if (index >= 0) {
				table[index] = Copy(item);
			}
		}

		static List<object> Table<T>() {
			List<object> table;
			if (!tables.TryGetValue(typeof(T), out table)) {
				tables[typeof(T)] = table = new List<object>();
			}
			return table;
		}

		static T Copy<T>(T item) {
			return (T)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(item, null);
		}
	}
}
