using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.System
{
    /// <summary>
    /// An object that a pool hands out and that puts itself back through Repool.
    /// </summary>
    public interface IPoolable<T> where T : IPoolable<T>
    {
        Action<T, Queue<T>> Repool { get; }

        bool PoolableWasSetup { get; }

        void SetupPoolable(Action<T, Queue<T>> repool, Queue<T> pool);
    }

    /// <summary>
    /// An object that ObjectsSpawner places between its start and landing points.
    /// </summary>
    public interface ISpawnable
    {
        Transform MinLandingPoint { get; set; }

        Transform MaxLandingPoint { get; set; }

        Transform MinStartPoint { get; set; }

        Transform MaxStartPoint { get; set; }

        bool SpawnableWasSetup { get; }

        void SetupSpawnable(float initialDelay);

        void ActivateSpawnedObject();
    }

    public interface IPowerup
    {
    }
}

namespace Assets.Scripts.System.Interfaces
{
    public interface ICanUseKeyInputEventsHandler
    {
    }

    public interface IRunOnScreen
    {
    }
}
