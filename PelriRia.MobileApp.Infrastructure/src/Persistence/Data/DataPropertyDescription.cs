using System;
using System.Collections.Generic;
using System.Linq;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Data
{
	/// <summary>
	/// Simple structure that represents a table's column
	/// </summary>
	public struct DataPropertyDescription
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="name"></param>
		/// <param name="type"></param>
		/// <param name="indexed"></param>
		/// <param name="primaryKey"></param>
		/// <param name="autoIncremented"></param>
		public DataPropertyDescription(string name, Type type, bool indexed, bool primaryKey, bool autoIncremented)
			: this()
		{
			Name = name;
			Type = type;
			Indexed = indexed;
			PrimaryKey = primaryKey;
			AutoIncremented = autoIncremented;
		}

		public string Name { get; private set; }
		public Type Type { get; private set; }
		public bool Indexed { get; private set; }
		public bool PrimaryKey { get; private set; }
		public bool AutoIncremented { get; private set; }

		public static bool DeepEquals(IEnumerable<DataPropertyDescription> x1, IEnumerable<DataPropertyDescription> x2)
		{
			// Sorting by name first makes column order irrelevant; struct equality then compares
			// every property, including Type.
			var i1 = x1.OrderBy(c=>c.Name);
			var i2 = x2.OrderBy(c => c.Name);
			// Two descriptions with the same name but different flags make the sets unequal;
			// duplicate names must appear equally often on both sides.
			return i1.SequenceEqual(i2);
		}
	}

}
