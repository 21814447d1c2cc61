#region Using

using System;
using System.Collections.Generic;
using System.Linq;
using WelbeVel.Common.Api;

#endregion

namespace WelbeVel.Common.Impl
{

	/// <summary>
	/// Factory over every concrete T in T's assembly, keyed by the lower-cased type name. A
	/// description that names no type falls back to the subclass's null identifier.
	/// </summary>
	public abstract class DefaultFactoryBase<T> : IFactory<T>
	{

		#region Properties

		public Dictionary<string, Type> Types
		{
			get
			{
				if (_types == null)
				{
					_types = typeof(T).Assembly.GetTypes()
						.Where(type => typeof(T).IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface)
						.ToDictionary(type => type.Name.ToLower());
				}
				return _types;
			}
		}

		#endregion

		#region Public Methods

		public abstract string GetNullIdentifier();

		/// <summary>
		/// The parameters go to the type's constructor when it has one that takes them; otherwise
		/// the parameterless constructor is used.
		/// </summary>
		public virtual T GetService(string description, params object[] parameters)
		{
			string key = (description ?? string.Empty).ToLower();
			if (!Types.ContainsKey(key))
				key = GetNullIdentifier();

			Type type = Types[key];
			if (parameters != null && parameters.Length > 0
				&& type.GetConstructor(parameters.Select(p => p.GetType()).ToArray()) != null)
				return (T)Activator.CreateInstance(type, parameters);

			return (T)Activator.CreateInstance(type);
		}

		public T Get(string description, params object[] objects)
		{
			return GetService(description, objects);
		}

		#endregion

		#region Private Fields

		private Dictionary<string, Type> _types;

		#endregion

	}

}
