/*
 * Stores the missile and player prefab entities in a PrefabsData component on this object's own
 * entity, so systems can read and instantiate them. A prefab field left empty leaves its entity as
 * Entity.Null.
 */
using Unity.Entities;
using UnityEngine;

public class Prefabs : MonoBehaviour
{
    public GameObject missile, player;
}

public class PrefabsBaker : Baker<Prefabs>
{
    public override void Bake(Prefabs authoring)
    {
        // A default Entity equals Entity.Null, and it stays that way when the matching field is
        // unassigned.
        Entity missile = new Entity();
        Entity player = new Entity();
        if(authoring.missile != null)
            missile = GetEntity(authoring.missile, TransformUsageFlags.Dynamic);
        if (authoring.player != null)
            player = GetEntity(authoring.player, TransformUsageFlags.Dynamic);

        Entity entity = GetEntity(TransformUsageFlags.Dynamic);

        AddComponent(entity, new PrefabsData()
        {
            missile = missile,
            player = player
        });
    }
}
