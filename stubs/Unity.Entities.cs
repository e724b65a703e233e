// Stand-in for Unity Entities: worlds, systems, per-entity components, queries, jobs and baking.
using System.Reflection;
using Unity.Collections;
using Unity.Core;
using Unity.Jobs;
using Unity.Transforms;
using UnityEngine;

namespace Unity.Entities;

public record struct Entity(int Index) { public static Entity Null => default; }
public interface IComponentData;
public struct Prefab : IComponentData;
public enum TransformUsageFlags { None, Dynamic }

[Flags]
public enum WorldSystemFilterFlags { LocalSimulation = 1, ServerSimulation = 2, ClientSimulation = 4, Default = 7 }

public class WorldSystemFilterAttribute(params WorldSystemFilterFlags[] flags) : Attribute
{
    public WorldSystemFilterFlags Flags = flags[0];
}

public class World
{
    public static List<World> All = [];
    internal static World Current;
    public string Name;
    public bool IsCreated = true;
    public EntityManager EntityManager = new();
    List<Action> updates = [];

    public World(string name, WorldSystemFilterFlags flags)
    {
        Name = name;
        All.Add(Current = this);
        // Unity's World starts with no systems until bootstrapping code adds them, but this
        // constructor creates each SystemBase subclass and ISystem struct whose filter flags
        // overlap the world's.
        foreach (var t in typeof(World).Assembly.GetTypes()
                     .Where(t => ((t.GetCustomAttribute<WorldSystemFilterAttribute>()?.Flags ?? WorldSystemFilterFlags.Default) & flags) != 0))
            if (t.IsSubclassOf(typeof(SystemBase)))
            {
                var system = (SystemBase)Activator.CreateInstance(t);
                system.World = this;
                updates.Add(system.Create());
            }
            else if (t.IsValueType && t.IsAssignableTo(typeof(ISystem)))
            {
                var system = (ISystem)Activator.CreateInstance(t);
                var state = new SystemState();
                system.OnCreate(ref state);
                updates.Add(() => system.OnUpdate(ref state));
            }
    }

    public void Update()
    {
        Current = this;
        // Systems update in the order reflection listed their types, with none of Unity's system
        // groups or ordering attributes.
        updates.ForEach(update => update());
    }
}

public class EntityManager
{
    int count;
    internal Dictionary<Entity, Dictionary<Type, object>> Data = [];

    internal Entity Add(Dictionary<Type, object> components)
    {
        var e = new Entity(++count);
        Data[e] = components;
        return e;
    }

    public Entity CreateEntity(params Type[] types) => Add(types.ToDictionary(t => t, t => Activator.CreateInstance(t)));
    public Entity Instantiate(Entity prefab) => Add(Data[prefab].Where(c => c.Key != typeof(Prefab)).ToDictionary());
    public void DestroyEntity(Entity e) => Data.Remove(e);
    public T GetComponentData<T>(Entity e) => (T)Data[e][typeof(T)];
    public void SetComponentData<T>(Entity e, T value) => Data[e][typeof(T)] = value;
    public void SetName(Entity e, string name) => Data[e][typeof(string)] = name;

    // The entities holding all the given types; prefabs are left out.
    public List<Entity> Query(params Type[] types) =>
        Data.Keys.Where(e => types.All(Data[e].ContainsKey) && !Data[e].ContainsKey(typeof(Prefab))).ToList();
}

public abstract class SystemBase
{
    public World World;
    public EntityManager EntityManager => World.EntityManager;
    protected virtual void OnCreate() { }
    protected abstract void OnUpdate();
    internal Action Create() { OnCreate(); return OnUpdate; }
    /// <summary>
    /// Does nothing here, so OnUpdate runs every frame, while in Unity the system skips updates
    /// until an entity with such a component exists.
    /// </summary>
    protected void RequireForUpdate<T>() { }
    protected ComponentLookup<T> GetComponentLookup<T>(bool isReadOnly = false) => new() { m = EntityManager };
}

public interface ISystem
{
    void OnCreate(ref SystemState state);
    void OnUpdate(ref SystemState state);
}

public struct SystemState
{
    public JobHandle Dependency;
    public EntityQuery GetEntityQuery(EntityQueryBuilder builder) => default;
    /// <summary>
    /// Ignored here, as is the query from GetEntityQuery, so the system updates even when nothing
    /// matches, unlike Unity.
    /// </summary>
    public void RequireAnyForUpdate(EntityQuery query) { }
}

public struct EntityQuery;

public struct EntityQueryBuilder(Allocator allocator)
{
    public EntityQueryBuilder WithAll<A, B, C>() => this;
}

public record struct RefRO<T>(T ValueRO);

public static class SystemAPI
{
    static EntityManager Em => World.Current.EntityManager;
    /// <summary>
    /// Always default here, so DeltaTime is the fixed value from TimeData, whereas Unity gives the
    /// world's time for the current frame.
    /// </summary>
    public static TimeData Time => default;
    public static T GetSingleton<T>() => Em.GetComponentData<T>(Em.Query(typeof(T)).Single());
    public static QueryEnumerable<A> Query<A>() => default;
    public static QueryEnumerable<A, B> Query<A, B>() => default;

    // A and B are RefRO<T>: the query is over T.
    internal static List<Entity> Find(params Type[] refs) => Em.Query(refs.Select(r => r.GetGenericArguments()[0]).ToArray());
    internal static R Ref<R>(Entity e) => (R)Activator.CreateInstance(typeof(R), Em.Data[e][typeof(R).GetGenericArguments()[0]]);
}

public struct QueryEnumerable<A>
{
    public IEnumerable<(A, Entity)> WithEntityAccess() => SystemAPI.Find(typeof(A)).Select(e => (SystemAPI.Ref<A>(e), e));
}

public struct QueryEnumerable<A, B>
{
    public IEnumerable<(A, B, Entity)> WithEntityAccess() =>
        SystemAPI.Find(typeof(A), typeof(B)).Select(e => (SystemAPI.Ref<A>(e), SystemAPI.Ref<B>(e), e));
}

public struct ComponentLookup<T>
{
    internal EntityManager m;
    public T this[Entity e] => m.GetComponentData<T>(e);
    public void Update(SystemBase system) => m = system.EntityManager;
}

public interface IJobEntity;

public static class JobEntityExtensions
{
    // Runs Execute now on each entity holding its parameters' types and stores them back.
    public static JobHandle ScheduleParallel<J>(this J job, JobHandle dependency) where J : struct, IJobEntity
    {
        var execute = typeof(J).GetMethod("Execute");
        var types = execute.GetParameters().Select(p => p.ParameterType.GetElementType()).ToArray();
        var em = World.Current.EntityManager;
        foreach (var e in em.Query(types))
        {
            var args = types.Select(t => em.Data[e][t]).ToArray();
            execute.Invoke(job, args);
            for (int i = 0; i < types.Length; i++) em.Data[e][types[i]] = args[i];
        }
        // Returns the incoming handle unchanged, whereas Unity returns a handle to the newly
        // scheduled job.
        return dependency;
    }
}

public struct EntityCommandBuffer(Allocator allocator)
{
    List<Entity> destroyed = [];
    public void DestroyEntity(Entity e) => destroyed.Add(e);
    public void Playback(EntityManager em) => destroyed.ForEach(em.DestroyEntity);
    public void Dispose() { }
}

public abstract class Baker<T> where T : MonoBehaviour
{
    internal GameObject gameObject;
    public abstract void Bake(T authoring);
    public Entity GetEntity(TransformUsageFlags flags) => GetEntity(gameObject, flags);

    public Entity GetEntity(GameObject other, TransformUsageFlags flags)
    {
        var e = Baking.EntityOf(other);
        if (flags == TransformUsageFlags.Dynamic) Baking.em.Data[e].TryAdd(typeof(LocalTransform), LocalTransform.Identity);
        return e;
    }

    public void AddComponent<C>(Entity e, C component = default) => Baking.em.SetComponentData(e, component);
}

public static class Baking
{
    internal static EntityManager em;
    static Dictionary<GameObject, Entity> entities;

    // Bakes the scene's GameObjects into the world; a referenced GameObject outside it becomes a prefab.
    public static void Bake(World world, params GameObject[] scene)
    {
        em = world.EntityManager;
        entities = scene.ToDictionary(g => g, g => em.CreateEntity());
        foreach (var g in scene) RunBakers(g);
    }

    internal static Entity EntityOf(GameObject g)
    {
        if (!entities.TryGetValue(g, out var e))
        {
            entities[g] = e = em.CreateEntity(typeof(Prefab));
            RunBakers(g);
        }
        return e;
    }

    static void RunBakers(GameObject g)
    {
        foreach (var c in g.components)
            foreach (var t in typeof(Baking).Assembly.GetTypes())
                if (t.BaseType == typeof(Baker<>).MakeGenericType(c.GetType()))
                {
                    dynamic baker = Activator.CreateInstance(t);
                    baker.gameObject = g;
                    baker.Bake((dynamic)c);
                }
    }
}
