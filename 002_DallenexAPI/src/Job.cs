using System;
using System.Collections;

/// <summary>
/// A coroutine run on JobManager that tells when it has finished.
/// </summary>
public class Job
{
	public bool running;
	public event Action<Job> jobComplete;

	public static Job make(IEnumerator routine)
	{
		Job job = new Job();
		job.running = true;
		JobManager.instance.StartCoroutine(job.Run(routine));
		return job;
	}

	private IEnumerator Run(IEnumerator routine)
	{
		yield return JobManager.instance.StartCoroutine(routine);
		running = false;
		if (jobComplete != null) jobComplete(this);
	}
}
