// Builds the City scene's guard prefab (RAIN AI rig, hit zones, radar marker) and makes the
// sniper an entity the guards' eyes can sense, as the level's prefabs would.
using RAIN.BehaviorTrees;
using RAIN.Core;
using RAIN.Entities;
using RAIN.Entities.Aspects;
using RAIN.Perception.Sensors;
using RAIN.Representation;
using UnityEngine;

public static class Guard
{
    /// <summary>
    /// The guard prefab. Its tree: Subscriber once; then, while working memory dead is not true,
    /// DetectSniper, Alarm and FireWeapon in a loop; once dead, Die once and the tree ends.
    /// </summary>
    public static GameObject CreatePrefab()
    {
        GameObject root = new GameObject("Guard");
        Engine.MakePrefab(root);

        GameObject body = Part(root, "Body", Vector3.zero);
        BoxCollider box = body.AddComponent<BoxCollider>();
        box.center = new Vector3(0f, 1f, 0f);
        box.size = new Vector3(0.8f, 1.5f, 0.5f);
        body.AddComponent<DamageBody>();

        GameObject head = Part(root, "Head", new Vector3(0f, 1.95f, 0f));
        head.AddComponent<SphereCollider>().radius = 0.25f;
        head.AddComponent<DamageHead>();
        body.layer = head.layer = 8;

        Part(root, "Marker", new Vector3(0f, 2.6f, 0f)).AddComponent<Billboard>();

        root.AddComponent<Rigidbody>();
        AddEntity(root, "aGuard", new Vector3(0f, 1f, 0f));

        AI ai = root.AddComponent<AIRig>().AI;
        ai.CustomElements.Add(new HealthElement());
        ai.CustomElements.Add(new CommunicationElement());
        ai.CustomElements.Add(new AimAndFireElement());
        ai.Senses.Sensors.Add(new RAINSensor("eyes", 60f));
        ai.Motor.RotationSpeed = 180f;
        ai.Behavior = new BTSequence(
            new BTAction(new Subscriber()),
            new BTSelector(
                new BTConstraint("dead", false, new BTRepeat(new BTSequence(
                    new BTAction(new DetectSniper { SniperVariable = new Expression("sniper") }),
                    new BTAction(new Alarm()),
                    new BTAction(new FireWeapon())))),
                new BTAction(new Die())));
        return root;
    }

    /// <summary>Makes the sniper a sensed entity with its aSniper aspect at eye height.</summary>
    public static GameObject CreateSniperEntity(GameObject sniper)
    {
        AddEntity(sniper, "aSniper", new Vector3(0f, 1.5f, 0f));
        return sniper;
    }

    private static GameObject Part(GameObject root, string name, Vector3 localPosition)
    {
        GameObject part = new GameObject(name);
        part.transform.SetParent(root.transform);
        part.transform.localPosition = localPosition;
        return part;
    }

    private static void AddEntity(GameObject form, string aspectName, Vector3 offset)
    {
        Entity entity = form.AddComponent<EntityRig>().Entity;
        entity.Form = form;
        entity.AddAspect(new RAINAspect(aspectName, offset));
    }
}
