using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Example implementation, create an instance and have it
/// automatically registerd for initialization.
/// </summary>
public class ExampleStartupUser : MonoBehaviour
{
    protected void Initialization()
    {
        Debug.Log("Initialization");
    }

    protected void FinalInitialization()
    {
        Debug.Log("Final Initialization");
    }

    /// <summary>
    /// Awake runs before any Start, so these registrations are accepted. The final step runs after
    /// the first one.
    /// </summary>
    protected void Awake()
    {
        //Register for our initialization def. the script execution order is set.
        StartupManager.AddStartupJob(Initialization, (int) ExampleStartupEnum.FirstInitializationStep);

        //Register for final initialization, this is invoked after the lower priority jobs.
        StartupManager.AddStartupJob(FinalInitialization, (int) ExampleStartupEnum.FinalInitializationStep);
    }
}

/// <summary>
/// Startup manager.
/// This class provides means to register a method within the core startup
/// of the game. Use StartupManager.AddStartupJob and provide the
/// priority in which your method/script should be invoked.
/// </summary>
public class StartupManager : MonoBehaviour
{
    /// <summary>
    /// Startup job.
    /// </summary>
    protected class PriorityStartupJob : IComparer<PriorityStartupJob>
    {
        protected StartupJob m_StartupJob;
        protected int m_Priority;

        public PriorityStartupJob(StartupJob a_StartupJob, int a_Priority)
        {
            m_StartupJob = a_StartupJob;
            m_Priority = a_Priority;
        }

        public StartupJob StartupJob
        {
            get { return m_StartupJob; }
        }

        public int Priority
        {
            get { return m_Priority; }
        }

        /// <summary>
        /// Sorts by ascending priority, so lower values run first. List.Sort is not stable, so jobs
        /// with equal priority have no fixed order.
        /// </summary>
        public int Compare(PriorityStartupJob a_Job1, PriorityStartupJob a_Job2)
        {
            return a_Job1.Priority.CompareTo(a_Job2.Priority);
        }
    }

    /// <summary>
    /// Static, so the list and the open flag are shared by every manager instance.
    /// </summary>
    protected static List<PriorityStartupJob> s_StartupJobs = new List<PriorityStartupJob>();
    protected static bool s_IsListOpen = true;

    public static void AddStartupJob(StartupJob a_StartupJob, int a_Priority)
    {
        if (s_IsListOpen)
        {
            s_StartupJobs.Add(new PriorityStartupJob(a_StartupJob, a_Priority));
        }
        else
        {
            Debug.LogError("You are not allowed to add startup jobs after 'Start' was called!");
        }
    }

    protected void Start()
    {
        // The list is closed before the jobs run, so a job that tries to register another one is
        // rejected with an error.
        s_IsListOpen = false;

        if (s_StartupJobs.Count != 0)
        {
            // Any element can serve as the comparer, since Compare only reads its arguments. The
            // check skips an empty list, where index 0 would throw.
            s_StartupJobs.Sort(s_StartupJobs[0]);
        }

        //Invokes all startup jobs.
        for (var i = 0; i < s_StartupJobs.Count; i++)
        {
            s_StartupJobs[i].StartupJob();
        }

        //Jobs are invoked now, the list will be cleared.
        s_StartupJobs.Clear();
    }

    /// <summary>
    /// Reopens registration and drops jobs that have not run yet, so a later manager starts with an
    /// empty list.
    /// </summary>
    protected void OnDisable()
    {
        s_IsListOpen = true;
        s_StartupJobs.Clear();
    }
}
