// Stand-in for the RAIN AI engine: only the rig and its working memory, which keeps what the game
// scripts set so the host can read it. The AI itself (behaviour trees, navigation) is not rebuilt.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace RAIN.Core
{
	public class AIRig : MonoBehaviour
	{
		// Kept beside the rig rather than in a field, so an Instantiate copy gets its own memory.
		static readonly ConditionalWeakTable<AIRig, AI> minds = new ConditionalWeakTable<AIRig, AI>();

		public AI AI { get { return minds.GetValue(this, r => new AI()); } }
	}

	public class AI
	{
		public readonly WorkingMemory WorkingMemory = new WorkingMemory();
	}

	public class WorkingMemory
	{
		public readonly Dictionary<string, object> Items = new Dictionary<string, object>();

		public void SetItem<T>(string name, T value) { Items[name] = value; }
	}
}
