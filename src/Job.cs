/*
 * Wraps an enumerator so it can be started, paused, resumed or killed, stepping it one item at a
 * time inside a coroutine hosted by JobManager.instance. Each state change first raises the job's
 * onEvent, then a static event for all jobs, then the job's matching event. Once killed, a job is
 * dead and ignores every later call.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

/// <summary>
/// Job.cs
/// A simple wrapper for coroutines to encapsulate them for later execution and control.
/// </summary>

public class Job
{
	public static event System.Action<Job> onJobCreated;
	public static event System.Action<Job> onJobStarted;
	public static event System.Action<Job> onJobPaused;
	public static event System.Action<Job> onJobResumed;
	public static event System.Action<Job> onJobKilled;
	public static event System.Action<Job> onJobCompleted;

	public enum Evt
	{
		Created,
		Started,
		Paused,
		Resumed,
		Killed,
		Completed
	}

	
	private bool _isRunning;
	private bool _isPaused;
	private bool _isDead;
	private object _context;
	
	private string _id;
	private IEnumerator _coroutine;
	
	public event System.Action<Evt> onEvent;
	public event System.Action onCreated;
	public event System.Action onStarted;
	public event System.Action onPaused;
	public event System.Action onResumed;
	public event System.Action onKilled;
	public event System.Action onCompleted;
	
	public bool isRunning { get { return _isRunning; } }
	public bool isPaused { get { return _isPaused; } }
	public bool isDead { get { return _isDead; } }
	public object context { get { return _context; } }

	public string id { get { return _id; } }

	public IEnumerator coroutine { get { return _coroutine; } }
	
	//-------------------------------------------------------------
	public Job(IEnumerator coroutine) : this(coroutine, null) {}
	
	//-------------------------------------------------------------
	public Job(IEnumerator coroutine, object context)
	{
		// The id comes from the enumerator's ToString, so it need not be unique between jobs.
		_id = coroutine.ToString();
		_coroutine = coroutine;
		_context = context;
	}

	//-------------------------------------------------------------
	public static Job Create(IEnumerator coroutine) { return Create(coroutine, null); }
	
	//-------------------------------------------------------------
	public static Job Create(IEnumerator coroutine, object context)
	{
		Job newJob;
		newJob = new Job(coroutine, context);
		
		// Created is raised before the caller gets the job, so only static onJobCreated handlers
		// can see it; jobs built with the constructor raise no Created at all.
		newJob.OnEvent(Evt.Created);
		return newJob;
	}
	//-------------------------------------------------------------
	public void Run()
	{
		if (_isDead) return;
		
		_isRunning = true;
		_isPaused = false;
		
		started();
		
		// Started is raised before stepping begins, and doWork then waits one frame before the
		// first step.
		JobManager.instance.StartCoroutine(doWork());
	}
	//-------------------------------------------------------------
	public IEnumerator RunAsCoroutine()
	{
		if (_isDead) yield break;
		
		_isRunning = true;
		_isPaused = false;
		
		started();
		
		// Yields the started coroutine, so the caller stays suspended until the job completes or
		// is killed.
		yield return JobManager.instance.StartCoroutine(doWork());
	}

	//-------------------------------------------------------------
	public void Pause()
	{
		if (_isDead) return;
		if (!_isRunning) return;
		if (_isPaused) return;
		
		// Pausing only sets a flag: the current step finishes, and doWork then idles one frame at
		// a time until Resume.
		_isPaused = true;
		paused();
	}

	//-------------------------------------------------------------
	public void Resume()
	{
		if (_isDead) return;
		if (!_isRunning) return;
		if (!_isPaused) return;
		
		_isPaused = false;
		resumed();
	}

	//-------------------------------------------------------------
	public void Kill()
	{
		if (_isDead) return;
		
		// A job that was never run, or has already completed, becomes dead without raising Killed.
		if (_isRunning)
		{
			_isRunning = false;
			_isPaused = false;
			killed();
		}
		
		_isDead = true;			
	}

	//-------------------------------------------------------------
	public void Kill(float delay)
	{
		// The delay is in seconds of real time; Kill then runs once in a coroutine on Unity's main
		// thread, so Killed handlers run there too.
		JobManager.instance.StartCoroutine(killAfter(delay));
	}

	//-------------------------------------------------------------
	private IEnumerator killAfter(float delay)
	{
		yield return new WaitForSecondsRealtime(delay);
		Kill();
	}

	//-------------------------------------------------------------
	private IEnumerator doWork()
	{
		// Skips the frame in which the job was started, so the enumerator's first step happens on
		// a later frame.
		yield return null;
		
		// A kill or completion ends the loop the next time this coroutine resumes, not in the
		// middle of a step.
		while (!_isDead && _isRunning)
		{
			if (_isPaused)
			{
				yield return null;
			}
			else if (_coroutine.MoveNext())
			{
				// Hands each yielded value to Unity, so waits such as WaitForSeconds inside the
				// wrapped enumerator still take effect.
				yield return _coroutine.Current;
			}
			else
			{
				// Completion clears isRunning but not isDead, so a later Kill marks the job dead
				// without raising Killed.
				_isRunning = false;
				completed();
			}
		}
	}

	//-------------------------------------------------------------
	private void started() { OnEvent(Evt.Started); }
	//-------------------------------------------------------------
	private void paused() { OnEvent(Evt.Paused); }
	//-------------------------------------------------------------
	private void resumed() { OnEvent(Evt.Resumed); }
	//-------------------------------------------------------------
	private void killed() { OnEvent(Evt.Killed); }
	//-------------------------------------------------------------
	private void completed() { OnEvent(Evt.Completed); }

	//-------------------------------------------------------------
	private void OnEvent(Evt e)
	{
		if(onEvent != null )
		{
			onEvent(e); 
		}
		switch(e)
		{
			case Evt.Created:
				if(onJobCreated != null)
				{
					onJobCreated(this);
				}
				if(onCreated != null )
				{
					onCreated();
				}
				break;
			case Evt.Started:
				if(onJobStarted != null )
				{
					onJobStarted(this);
				}
				if(onStarted != null )
				{
					onStarted();
				}
				break;
			case Evt.Paused:
				if(onJobPaused != null)
				{
					onJobPaused(this);
				}
				if(onPaused != null )
				{
					onPaused();
				}
				break;
			case Evt.Resumed:
				if(onJobResumed != null )
				{
					onJobResumed(this);
				}
				if(onResumed != null)
				{
					onResumed();
				}
				break;
			case Evt.Killed:
				if(onJobKilled != null)
				{
					onJobKilled(this);
				}
				if(onKilled != null)
				{
					onKilled();
				}
				break;
			case Evt.Completed:
				if(onJobCompleted != null)
				{
					onJobCompleted(this);
				}
				if(onCompleted != null)
				{
					onCompleted();
				}
				break;
		}
	}
}

public static class JobExtensions
{
	/// <summary>
	/// Runs a job that is not running, including a completed one, and resumes a paused one; a job
	/// that is running normally is left alone, and a dead job stays dead because Run ignores it.
	/// </summary>
	public static void RunOrResume(this Job job)
	{
		if( !job.isRunning )
		{
			job.Run();
		}
		else
		{
			if( job.isPaused )
			{
				job.Resume();
			}
		}
	}
}
