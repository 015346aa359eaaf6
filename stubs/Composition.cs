// Stand-in for the unpublished core framework: the composition root, its batch and modules.
using System;
using System.Collections.Generic;
using System.Linq;
using SolmeTix.Extended.Core;

namespace SolmeTix;

public interface ICompositionBatch
{
	void Register<T>(Func<T> factory);
	void RegisterController(Func<IExtendController> factory);
}

public abstract class Module
{
	public abstract void RegisterServices(ICompositionBatch batch);
}

/// <summary>
/// A program composes its modules once at start; services and controllers are then made from
/// the factories that the modules registered.
/// </summary>
public static class Composition
{
	private sealed class Batch : ICompositionBatch
	{
		public readonly Dictionary<Type, Func<object?>> Factories = new();
		public readonly Dictionary<Type, object?> Instances = new();
		public readonly List<Func<IExtendController>> Controllers = new();

		public void Register<T>(Func<T> factory) => Factories[typeof(T)] = () => factory();
		public void RegisterController(Func<IExtendController> factory) => Controllers.Add(factory);
	}

	private static Batch _batch = new();

	public static void Compose(params Module[] modules)
	{
		var batch = new Batch();
		foreach (var module in modules)
			module.RegisterServices(batch);
		_batch = batch;
	}

	internal static T Resolve<T>()
	{
		if (!_batch.Instances.TryGetValue(typeof(T), out var instance))
		{
			if (!_batch.Factories.TryGetValue(typeof(T), out var factory))
				throw new InvalidOperationException($"No service is registered for {typeof(T)}");
			_batch.Instances[typeof(T)] = instance = factory();
		}
		return (T)instance!;
	}

	/// <summary>
	/// A fresh set of the registered controllers, those marked [RunsBeforeAll] first.
	/// </summary>
	public static IExtendController[] CreateControllers()
		=> _batch.Controllers.Select(factory => factory())
			.OrderBy(c => c.GetType().IsDefined(typeof(RunsBeforeAllAttribute), true) ? 0 : 1)
			.ToArray();
}
