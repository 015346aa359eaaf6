// Stand-in for the unpublished core framework: its helpers in System, SystemExtensions and SolmeTix.Trimming.
using System.Collections.Generic;

namespace System
{
	public static class Service<T>
	{
		public static T GetInstance() => SolmeTix.Composition.Resolve<T>();
	}

	public static class StringExtensions
	{
		public static bool IsNullOrWhiteSpace(this string? value) => string.IsNullOrWhiteSpace(value);
	}
}

namespace SystemExtensions
{
	public static class TaskExtensionMethods
	{
		public struct Void;
	}
}

namespace SolmeTix.Trimming
{
	using System;

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class KeepForReflectionAttribute : Attribute;

	/// <summary>
	/// The types that may be found and created through reflection.
	/// </summary>
	public static class ReflectionTypes
	{
		private static readonly HashSet<Type> Types = new();

		internal static IEnumerable<Type> All => Types;

		public static void Register(Type type) => Types.Add(type);

		public static Type Get(Type type)
			=> Types.Contains(type) ? type : throw new InvalidOperationException($"{type} is not registered in ReflectionTypes");
	}
}
