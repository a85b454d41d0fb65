/*
 * Measures the time between Start and Stop with the Windows high-resolution counter, read through
 * Kernel32 calls. The constructor caches the counter frequency, and Start and Stop record raw
 * counter readings. The Elapsed properties turn the difference into ticks, seconds or a TimeSpan
 * and may only be read after Start then Stop.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Threading;

namespace IBM.Data.Tools.db2vcmui.nongui
{
	public class PerformanceTimer
	{
		private bool    _started;
		private bool    _stopped;
		private ulong   _startTicks;
		private ulong   _stopTicks;
		private ulong   _frequency;
	 
		public PerformanceTimer() 
		{
			_startTicks = 0;
			_stopTicks  = 0;
			_started    = false;
			_stopped    = false;
	  
			if (!QueryPerformanceFrequency(out _frequency)) 
				throw new Win32Exception(); 
		}
		
		[DllImport("Kernel32.dll")]
		private static extern bool QueryPerformanceCounter(out ulong lpPerformanceCount);
	 
		[DllImport("Kernel32.dll")]
		private static extern bool QueryPerformanceFrequency(out ulong lpFrequency);
	 
		public void Start() 
		{
			_stopTicks = 0;
			_stopped   = false;
			_started   = true;
	   
			// Yields the rest of the current time slice before taking the start reading.
			Thread.Sleep(0);
	  
			QueryPerformanceCounter(out _startTicks);   
		}
	 
		public void Stop() 
		{
			ulong stopTicks;
			// The counter is read before the state checks so that their cost is not timed.
			QueryPerformanceCounter(out stopTicks);
	  
			if (!_started) 
				throw new InvalidOperationException("The counter was not started");
	   
			if (_stopped) 
				throw new InvalidOperationException("The counter was already stopped");
	   
			_stopTicks = stopTicks;
			_stopped = true;
		}
	 
		public ulong ElapsedTicks 
		{
			get 
			{
				if (!_started) 
					throw new InvalidOperationException("The counter was not started");

				if (!_stopped)
					throw new InvalidOperationException("The counter was not stopped");
	   
				return _stopTicks - _startTicks;
			}
		}

		public double ElapsedSeconds
		{
			get
			{
				return (double)ElapsedTicks/(double)Frequency;
			}
		}

		public ulong Frequency
		{
			get
			{
				return _frequency;
			}
		}

		public TimeSpan ElapsedTimeSpan
		{
			get 
			{
				// Rounds seconds to whole milliseconds, e.g. 0.5 s gives 500 ms; sub-millisecond
				// parts are lost.
				return new TimeSpan(0, 0, 0, 0, Convert.ToInt32(ElapsedSeconds * 1000.0));
			}
		}
	}
}
