using System.Collections;
using System.Collections.Generic;

namespace Teldetec.Framework.CoTask
{
	/// <summary>
	/// One step of a co-task per frame. A yielded IEnumerator runs inside its task before the task
	/// goes on; any other yielded value just waits for the next frame.
	/// </summary>
	public class CoTask
	{
		private readonly Stack<IEnumerator> m_kStack = new Stack<IEnumerator>();

		public CoTask(IEnumerator kRoutine)
		{
			m_kStack.Push(kRoutine);
		}

		/// <summary>Runs the task up to its next yield; false once it has ended.</summary>
		public bool Step()
		{
			while (m_kStack.Count > 0)
			{
				IEnumerator kTop = m_kStack.Peek();
				if (!kTop.MoveNext())
				{
					m_kStack.Pop();
					continue;
				}
				IEnumerator kNested = kTop.Current as IEnumerator;
				if (kNested != null)
				{
					m_kStack.Push(kNested);
					continue;
				}
				return true;
			}
			return false;
		}
	}

	/// <summary>
	/// Serial tasks run one after another (the next one starts in the frame the last one ends);
	/// parallel tasks all step every frame.
	/// </summary>
	public class CoTaskRunner
	{
		private readonly Queue<CoTask> m_kSerial = new Queue<CoTask>();
		private readonly List<CoTask> m_kParallel = new List<CoTask>();

		public int SerialCount
		{
			get { return m_kSerial.Count; }
		}

		public void AddSerial(IEnumerator kRoutine)
		{
			m_kSerial.Enqueue(new CoTask(kRoutine));
		}

		public void AddParallel(IEnumerator kRoutine)
		{
			m_kParallel.Add(new CoTask(kRoutine));
		}

		public void Clear()
		{
			m_kSerial.Clear();
			m_kParallel.Clear();
		}

		public void Update()
		{
			while (m_kSerial.Count > 0)
			{
				if (m_kSerial.Peek().Step())
				{
					break;
				}
				m_kSerial.Dequeue();
			}
			foreach (CoTask kTask in m_kParallel.ToArray())
			{
				if (!kTask.Step())
				{
					m_kParallel.Remove(kTask);
				}
			}
		}
	}
}
