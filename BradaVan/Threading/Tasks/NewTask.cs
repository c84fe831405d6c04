using System;
using System.Threading.Tasks;

namespace BradaVan.Threading.Tasks
{
	public static class NewTask
	{
		/// <summary>
		/// Runs an action on its own thread-pool task.
		/// </summary>
		public static Task Run(Action action) => Task.Factory.StartNew(action, TaskCreationOptions.DenyChildAttach);
	}
}
