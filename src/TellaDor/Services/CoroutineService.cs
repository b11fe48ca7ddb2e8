/*
 * Runs frame-stepped coroutines for owners. StartCoroutine registers a routine and advances it at
 * once. Update advances each routine whose yielded resume time has passed. Step stores the next
 * resume time, or drops the routine once its enumerator ends.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TellaDor.Services
{
    /// <summary>
    /// Steps the coroutines once per frame. The first step runs at once when started.
    /// </summary>
    public class CoroutineService : MonoBehaviour, ICoroutineService
    {
        private class Routine
        {
            public object Owner;
            public IEnumerator<float> Body;
            public float ResumeAt;
        }

        private readonly List<Routine> _routines = new List<Routine>();

        public void StartCoroutine(object owner, IEnumerator<float> coroutine)
        {
            Routine routine = new Routine { Owner = owner, Body = coroutine };
            _routines.Add(routine);
            Step(routine);
        }

        public void StopAllCoroutines(object owner)
        {
            _routines.RemoveAll(r => ReferenceEquals(r.Owner, owner));
        }

        private void Update()
        {
            // Iterates a copy because Step and StopAllCoroutines, which a routine body may call,
            // change the list mid-loop; Contains skips routines already removed earlier in the
            // same frame.
            foreach (Routine routine in _routines.ToArray())
            {
                if (_routines.Contains(routine) && Time.time >= routine.ResumeAt)
                {
                    Step(routine);
                }
            }
        }

        private void Step(Routine routine)
        {
            if (routine.Body.MoveNext())
            {
                routine.ResumeAt = routine.Body.Current;
            }
            else
            {
                _routines.Remove(routine);
            }
        }
    }
}
