// Stand-in for the Unity player: runs the bootstrap, bakes the scene into each world, then plays a frame per input line.
using Unity.Entities;
using Unity.Transforms;
using UnityEngine;

new ConnectionManager().Initialize("DefaultWorld");
var craft = new GameObject();
craft.AddComponent<Player>();
var spawner = new GameObject();
spawner.AddComponent<Prefabs>().player = craft;
foreach (var world in World.All)
    Baking.Bake(world, spawner);

// `t` in a line presses T, a space presses Space.
while ((Input.inputString = Console.ReadLine()) != null)
    foreach (var world in World.All)
    {
        world.Update();
        foreach (var player in world.EntityManager.Query(typeof(PlayerData), typeof(LocalTransform)))
            Console.WriteLine($"{world.Name} {player}: {world.EntityManager.GetComponentData<LocalTransform>(player).Position}");
    }
