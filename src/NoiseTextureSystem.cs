/*
 * Sets the debug name "Noise" on each entity that has a NoiseParameters component at the moment
 * the system is created; its per-frame update does nothing.
 */
using Unity.Burst;
using Unity.Collections;
using Unity.Entities;
using Unity.Jobs;
using Unity.Mathematics;
using Unity.Transforms;
using UnityEngine;
[WorldSystemFilter(WorldSystemFilterFlags.LocalSimulation, WorldSystemFilterFlags.Default)]
public partial class NoiseTextureSystem : SystemBase
{
    protected override void OnUpdate()
    {
    }

    protected override void OnCreate()
    {
        // The query runs only in OnCreate, so entities that gain NoiseParameters later keep their
        // names.
        foreach (var (noiseParameters, entity) in SystemAPI.Query<RefRO<NoiseParameters>>().WithEntityAccess())
        {
            EntityManager.SetName(entity, "Noise");
        }
    }
}
