using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Norrivio.Xsb.UtilsImport.Collections
{
	/// <summary>
	/// Общие расширения для перечислимых коллекций, включая обходы (traverse).
	/// </summary>
	public static class EnumerableExtensions
	{
		/// <summary>
		/// Если коллекция равна null, то возвращает пустую коллекцию, иначе возвращает коллекцию.
		/// </summary>
		/// <typeparam name="T">Тип элемента.</typeparam>
		/// <param name="items">Перечислимая коллекция.</param>
		/// <returns>Не равная <see langword="null"/> перечислимая коллекция.</returns>
		public static IEnumerable<T> EmptyIfNull<T>(this IEnumerable<T> items)
		{
			return items ?? Enumerable.Empty<T>();
		}

		/// <summary>
		/// Выполняет указанное действие для каждого элемента.
		/// </summary>
		/// <typeparam name="T">Тип элемента.</typeparam>
		/// <param name="items">Перечислимая коллекция.</param>
		/// <param name="action">Выполняемое действие.</param>
		public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
		{
			ArgumentNullException.ThrowIfNull(items);
			ArgumentNullException.ThrowIfNull(action);

			foreach (var item in items)
			{
				action(item);
			}
		}

		/// <summary>
		/// Walks from obj through parentFunc until it reaches null. obj itself is yielded first. A
		/// parent seen before ends the walk, so a cycle cannot loop forever.
		/// </summary>
		public static IEnumerable<T> TraverseParents<T>(this T obj, Func<T, T> parentFunc)
		{
			ArgumentNullException.ThrowIfNull(parentFunc);

			// The dictionary serves only as a seen-set keyed by the element's Equals and
			// GetHashCode.
			var visited = new Dictionary<T, T>();
			for (var parent = obj; parent != null; parent = parentFunc(parent))
			{
				if (visited.ContainsKey(parent))
				{
					yield break;
				}

				visited.Add(parent, parent);
				yield return parent;
			}
		}

		/// <summary>
		/// Depth 0 is obj itself, 1 is its parent, and so on.
		/// </summary>
		public static IEnumerable<TraverseItem<T>> TraverseParentsExt<T>(this T obj, Func<T, T> parentFunc)
		{
			ArgumentNullException.ThrowIfNull(parentFunc);

			var visited = new Dictionary<T, TraverseItem<T>>();
			var depth = 0;
			for (var parent = obj; parent != null; parent = parentFunc(parent))
			{
				if (visited.ContainsKey(parent))
				{
					yield break;
				}

				var traverseItem = new TraverseItem<T>(parent, depth);
				visited.Add(parent, traverseItem);
				yield return traverseItem;

				depth++;
			}
		}

		/// <summary>
		/// Возвращает элементы последовательности обходом в ширину.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="items"></param>
		/// <param name="childrenFunc"></param>
		/// <returns></returns>
		public static IEnumerable<T> TraverseBreadthFirst<T>(this IEnumerable<T> items, Func<T, IEnumerable<T>> childrenFunc)
		{
			ArgumentNullException.ThrowIfNull(childrenFunc);

			var visited = new Dictionary<T, T>();
			// The source is enumerated at once when the queue is created, but nothing is yielded
			// until iteration starts.
			var queue = new Queue<T>(items);
			while (queue.Count > 0)
			{
				var current = queue.Dequeue();
				// One node can be queued several times before it is visited, so it is checked
				// again when dequeued. A node is yielded at most once, even in a graph with
				// cycles.
				if (visited.ContainsKey(current))
				{
					continue;
				}

				// childrenFunc must not return null; a leaf needs an empty sequence.
				foreach (var child in childrenFunc(current))
				{
					if (!visited.ContainsKey(child))
					{
						queue.Enqueue(child);
					}
				}

				visited.Add(current, current);
				yield return current;
			}
		}

		public static IEnumerable<TraverseItem<T>> TraverseBreadthFirstEx<T>(this IEnumerable<T> items, Func<T, IEnumerable<T>> childrenFunc)
		{
			ArgumentNullException.ThrowIfNull(childrenFunc);

			var visited = new Dictionary<T, TraverseItem<T>>();
			// Depth is the number of edges from the nearest root, where it is first reached in
			// breadth-first order.
			var queue = new Queue<TraverseItem<T>>(items.Select(x => new TraverseItem<T>(x, 0)));
			while (queue.Count > 0)
			{
				var current = queue.Dequeue();
				if (visited.ContainsKey(current.Data))
				{
					continue;
				}

				foreach (var child in childrenFunc(current.Data))
				{
					if (!visited.ContainsKey(child))
					{
						queue.Enqueue(new TraverseItem<T>(child, current.Depth + 1));
					}
				}

				visited.Add(current.Data, current);
				yield return current;
			}
		}

		public static IEnumerable<T> TraverseDepthFirst<T>(this IEnumerable<T> items, Func<T, IEnumerable<T>> childrenFunc)
		{
			ArgumentNullException.ThrowIfNull(childrenFunc);

			var visited = new Dictionary<T, T>();
			// Items are reversed before pushing so that they pop in their original order; children
			// are reversed for the same reason.
			var stack = new Stack<T>(items.Reverse());
			while (stack.Count > 0)
			{
				var curent = stack.Pop();
				if (visited.ContainsKey(curent))
				{
					continue;
				}

				foreach (var child in childrenFunc(curent).Reverse())
				{
					if (!visited.ContainsKey(child))
					{
						stack.Push(child);
					}
				}

				visited.Add(curent, curent);
				yield return curent;
			}
		}

		public static IEnumerable<TraverseItem<T>> TraverseDepthFirstEx<T>(this IEnumerable<T> items, Func<T, IEnumerable<T>> childrenFunc)
		{
			ArgumentNullException.ThrowIfNull(childrenFunc);

			var visited = new Dictionary<T, TraverseItem<T>>();
			// The depth recorded is that of the path by which a node is first popped, which need
			// not be the shortest path.
			var stack = new Stack<TraverseItem<T>>(items.Reverse().Select(x => new TraverseItem<T>(x, 0)));
			while (stack.Count > 0)
			{
				var current = stack.Pop();
				if (visited.ContainsKey(current.Data))
				{
					continue;
				}

				foreach (var child in childrenFunc(current.Data).Reverse())
				{
					if (!visited.ContainsKey(child))
					{
						stack.Push(new TraverseItem<T>(child, current.Depth + 1));
					}
				}

				visited.Add(current.Data, current);
				yield return current;
			}
		}

		/// <summary>
		/// Определяет, являются ли две последовательности равными, сравнивая элементы с помощью IEquatable.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="first"></param>
		/// <param name="second"></param>
		/// <returns></returns>
		public static bool AreEqual<T>(this IEnumerable<T> first, IEnumerable<T> second) where T: IEquatable<T>
		{
			if (first == null && second == null)
			{
				return true;
			}

			if (first == null || second == null)
			{
				return false;
			}

			using (var firstEnumerator = first.GetEnumerator())
			using (var secondEnumerator = second.GetEnumerator())
			{
				while (true)
				{
					var firstNext = firstEnumerator.MoveNext();
					var secondNext = secondEnumerator.MoveNext();

					//Количество элементов не совпадает
					if (firstNext != secondNext)
					{
						return false;
					}

					//Элементов нет в обоих коллекциях
					if (!firstNext)
					{
						return true;
					}

					// A null in one sequence matches only a null in the other at the same
					// position.
					if (firstEnumerator.Current == null && secondEnumerator.Current != null)
					{
						return false;
					}

					if (firstEnumerator.Current != null && secondEnumerator.Current == null)
					{
						return false;
					}

					if (firstEnumerator.Current != null && secondEnumerator.Current != null && !firstEnumerator.Current.Equals(secondEnumerator.Current))
					{
						return false;
					}
				}
			}
		}

		/// <summary>
		/// Определяет, являются ли две последовательности равными, сравнивая элементы с использованием функции object.Equals().
		/// </summary>
		/// <param name="first"></param>
		/// <param name="second"></param>
		/// <returns></returns>
		public static bool AreEqual(this IEnumerable first, IEnumerable second)
		{
			if (first == null && second == null)
			{
				return true;
			}

			if (first == null || second == null)
			{
				return false;
			}

			// The non-generic enumerators need not be IDisposable, so disposal is done by a cast
			// in the finally block.
			var firstEnumerator = first.GetEnumerator();
			var secondEnumerator = second.GetEnumerator();
			try
			{
				while (true)
				{
					var firstNext = firstEnumerator.MoveNext();
					var secondNext = secondEnumerator.MoveNext();

					//Количество элементов не совпадает
					if (firstNext != secondNext)
					{
						return false;
					}

					//Элементов нет в обоих коллекциях
					if (!firstNext)
					{
						return true;
					}

					if (firstEnumerator.Current == null && secondEnumerator.Current != null)
					{
						return false;
					}

					if (firstEnumerator.Current != null && secondEnumerator.Current == null)
					{
						return false;
					}

					// Reaching this point means both items are null or both are non-null, so only
					// equal non-null pairs continue.
					if (firstEnumerator.Current == null || secondEnumerator.Current == null || object.Equals(firstEnumerator.Current, secondEnumerator.Current))
					{
						continue;
					}

					return false;
				}
			}
			finally
			{
				(firstEnumerator as IDisposable)?.Dispose();
				(secondEnumerator as IDisposable)?.Dispose();
			}
		}
	}

	/// <summary>
	/// Объект содержащий отчетную информацию по элементу коллекции, представляющий собой данные по элементу и его глубину в коллекции.
	/// </summary>
	/// <typeparam name="T">Тип хранимого в коллекции элемента.</typeparam>
	public struct TraverseItem<T>
	{
		internal TraverseItem(T data, int depth)
		{
			Data = data;
			Depth = depth;
		}

		/// <summary>
		/// Данные хранимые в объекте.
		/// </summary>
		public T Data { get; private set; }

		/// <summary>
		/// Глубина элемента коллекции.
		/// </summary>
		public int Depth { get; private set; }
	}
}
