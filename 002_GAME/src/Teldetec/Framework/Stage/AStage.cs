using System.Collections;
using System.Reflection;
using Teldetec.Framework.CoTask;

namespace Teldetec.Framework.Stage
{
	/// <summary>
	/// A stage of the game (login, lobby, battle...). On entering it queues its loading steps as
	/// serial co-tasks (the prework); once they have all run, OnUpdateAfterStagePrework runs every
	/// frame.
	/// </summary>
	public abstract class AStage
	{
		private readonly CoTaskRunner m_kCoTasks = new CoTaskRunner();

		public abstract Scene.Type SceneType();

		public virtual void OnPrepareSceneChange()
		{
		}

		public virtual void OnEnter()
		{
		}

		public virtual void OnExit()
		{
		}

		protected virtual void OnUpdateAfterStagePrework()
		{
		}

		public bool IsEndOfPrework
		{
			get { return m_kCoTasks.SerialCount == 0; }
		}

		public void StartTaskSerial(IEnumerator kTask)
		{
			m_kCoTasks.AddSerial(kTask);
		}

		public void StartTaskPararell(IEnumerator kTask)
		{
			m_kCoTasks.AddParallel(kTask);
		}

		protected void ResetCoTasks()
		{
			m_kCoTasks.Clear();
		}

		public void Update()
		{
			m_kCoTasks.Update();
			if (IsEndOfPrework)
			{
				OnUpdateAfterStagePrework();
			}
		}

		/// <summary>
		/// A message for the stage: runs its method of that name with the given arguments. False
		/// when the stage has none.
		/// </summary>
		public bool HandleMessage(string strMessage, object[] arArgs)
		{
			MethodInfo kMethod = GetType().GetMethod(strMessage, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (kMethod == null)
			{
				TsLog.LogWarning("{0} has no message handler {1}", GetType().Name, strMessage);
				return false;
			}
			kMethod.Invoke(this, arArgs);
			return true;
		}
	}
}
