/*
 * Finds directed cycles: each key gets a fresh depth-first search for a path back to itself, so
 * one cycle can be reported once from each node on it; with no cycles the result is null, not an
 * empty list.
 */
using System.Collections.Generic;

namespace NorleTia
{
	public static class GraphUtils
	{
		public static List<List<T>> FindCycles<T>(IDictionary<T, IList<T>> graph)
		{
			List<List<T>> cycles = null;

			foreach (var pair in graph)
			{
				NodeInfo<T> info = new NodeInfo<T>();

				T node = pair.Key;

				if(!HasCycle(node, node, graph, info))
					continue;

				if(cycles == null)
					cycles = new List<List<T>>();

				List<T> path = info.GetPath();
				path.Reverse();

				cycles.Add(path);
			}

			return cycles;
		}

		static bool HasCycle<T>(T node, T target, IDictionary<T, IList<T>> graph, NodeInfo<T> nodeInfo)
		{
			// Every adjacent node must itself be a key, otherwise this lookup throws
			// KeyNotFoundException.
			IList<T> adjascentNodes = graph[node];

			int count = adjascentNodes.Count;

			for(int i = 0; i < count; ++i)
			{
				T adjNode = adjascentNodes[i];

				if(adjNode.Equals(target))
				{
					// The path is built while the recursion unwinds, with the target first; for
					// A→B→A searched from A it is [A, B], which is reversed to [B, A].
					nodeInfo.AddWayPoint(adjNode);
					return true;
				}

				if(nodeInfo.IsVisited(adjNode))
					continue;

				nodeInfo.MarkVisited(adjNode);

				if(HasCycle(adjNode, target, graph, nodeInfo))
				{
					nodeInfo.AddWayPoint(adjNode);
					return true;
				}
			}

			return false;
		}

		class NodeInfo<TNode>
		{
			HashSet<TNode> _visited = new HashSet<TNode>();
			List<TNode> _path;


			public NodeInfo()
			{}

			public bool IsVisited(TNode node)
			{
				return _visited.Contains(node);
			}

			public void MarkVisited(TNode node)
			{
				_visited.Add(node);
			}

			public void AddWayPoint(TNode wayPoint)
			{
				if(_path == null)
					_path = new List<TNode>();

				_path.Add(wayPoint);
			}

			public List<TNode> GetPath()
			{
				return _path;
			}
		}
	}
}
