using System;
using System.Threading;
using UnityEngine;


internal class WaitForThreadedTask : CustomYieldInstruction
{
	private bool isRunning;


	public override bool keepWaiting => this.isRunning;


	public WaitForThreadedTask(Action task, ThreadPriority priority = ThreadPriority.Normal)
	{
		// Set before starting so the first check waits; cleared once the task returns or throws.
		this.isRunning 	= true;

		var thread = new Thread(() => 
		{ 
			try
			{
				task();
			}
			catch (Exception exception)
			{
				Debug.LogException(exception);
			}
			this.isRunning = false;

		});
		thread.Priority = priority;
		thread.Start();
	}
}
