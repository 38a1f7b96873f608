using System;
using System.Collections.Generic;

/// <summary>
/// Jobs run together; allJobsComplete is raised when the last one still running finishes.
/// </summary>
public class JobCollection
{
	public List<Job> _jobList = new List<Job>();
	public event Action allJobsComplete;

	public void AddJob(Job job)
	{
		if (!job.running) return;
		_jobList.Add(job);
		job.jobComplete += OnJobComplete;
	}

	private void OnJobComplete(Job job)
	{
		_jobList.Remove(job);
		if (_jobList.Count == 0 && allJobsComplete != null) allJobsComplete();
	}
}
