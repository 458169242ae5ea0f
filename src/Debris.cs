/*
 * Plays a shattering-block effect on the first eight particle systems under this object. On Go, it
 * tints them with one of three colour sets of shard materials, emits a number of particles spread
 * across them, and destroys itself after three seconds. The shard materials are built once, from
 * the first instance's particle materials, and kept in static arrays that every later instance
 * reuses. A static count tracks pieces that have gone off but are not yet destroyed. Once five or
 * more are alive, the emission total switches to a second setting.
 */
using UnityEngine;

public class Debris : MonoBehaviour
{
    /// <summary>
    /// The eight child particle systems are filled in Awake in the order GetComponentsInChildren
    /// returns them. The object needs at least eight, or Awake throws when indexing.
    /// </summary>
    private ParticleSystem _system1;
    private ParticleSystem _system2;
    private ParticleSystem _system3;
    private ParticleSystem _system4;
    private ParticleSystem _system5;
    private ParticleSystem _system6;
    private ParticleSystem _system7;
    private ParticleSystem _system8;
    /// <summary>
    /// Go sets this so that OnDestroy lowers the shared count only for pieces that were counted.
    /// </summary>
    private bool _isBroken;
    /// <summary>
    /// Shared by all instances. Once true, Init returns at once and the static material arrays are
    /// reused as built.
    /// </summary>
    private static bool _isInitialized;
    /// <summary>
    /// Counts pieces that have run Go and are not yet destroyed. At five or more, Go emits
    /// Common.DebrisAiCount particles instead of Common.DebrisCount.
    /// </summary>
    private static int _brokenBlockCount;

    /// <summary>
    /// Slot n of each array is a copy of system n's material with that colour's shard texture, so
    /// each system keeps its own material settings in every colour.
    /// </summary>
    private static readonly Material[] BlueShatters = new Material[8];
    private static readonly Material[] RedShatters = new Material[8];
    private static readonly Material[] GreenShatters = new Material[8];

    private void Awake()
    {
        ParticleSystem[] debris = GetComponentsInChildren<ParticleSystem>();
        _system1 = debris[0];
        _system2 = debris[1];
        _system3 = debris[2];
        _system4 = debris[3];
        _system5 = debris[4];
        _system6 = debris[5];
        _system7 = debris[6];
        _system8 = debris[7];

        // Init must run after the eight systems are set, because it copies their materials.
        Init();
    }

    private void OnDestroy()
    {
        // Pairs with the increment in Go, so the count falls as each debris object is destroyed
        // three seconds after Go; one destroyed without Go was never counted.
        if (_isBroken)
        {
            _brokenBlockCount--;
        }
    }

    private void Init()
    {
        if (_isInitialized)
        {
            return;
        }

        // Each entry copies the matching system's current material and swaps only its main
        // texture. CommonObject.Instance must already exist when the first piece wakes.
        BlueShatters[0] = new Material(_system1.renderer.material)
                        {mainTexture = CommonObject.Instance.BlueShattersTexture};
        BlueShatters[1] = new Material(_system2.renderer.material)
                        {mainTexture = CommonObject.Instance.BlueShattersTexture};
        BlueShatters[2] = new Material(_system3.renderer.material)
                        {mainTexture = CommonObject.Instance.BlueShattersTexture};
        BlueShatters[3] = new Material(_system4.renderer.material)
                        {mainTexture = CommonObject.Instance.BlueShattersTexture};
        BlueShatters[4] = new Material(_system5.renderer.material)
                        {mainTexture = CommonObject.Instance.BlueShattersTexture};
        BlueShatters[5] = new Material(_system6.renderer.material)
                        {mainTexture = CommonObject.Instance.BlueShattersTexture};
        BlueShatters[6] = new Material(_system7.renderer.material)
                        {mainTexture = CommonObject.Instance.BlueShattersTexture};
        BlueShatters[7] = new Material(_system8.renderer.material)
                        {mainTexture = CommonObject.Instance.BlueShattersTexture};
                     
        RedShatters[0] = new Material(_system1.renderer.material)
                       {mainTexture = CommonObject.Instance.RedShattersTexture};
        RedShatters[1] = new Material(_system2.renderer.material)
                       {mainTexture = CommonObject.Instance.RedShattersTexture};
        RedShatters[2] = new Material(_system3.renderer.material)
                       {mainTexture = CommonObject.Instance.RedShattersTexture};
        RedShatters[3] = new Material(_system4.renderer.material)
                       {mainTexture = CommonObject.Instance.RedShattersTexture};
        RedShatters[4] = new Material(_system5.renderer.material)
                       {mainTexture = CommonObject.Instance.RedShattersTexture};
        RedShatters[5] = new Material(_system6.renderer.material)
                       {mainTexture = CommonObject.Instance.RedShattersTexture};
        RedShatters[6] = new Material(_system7.renderer.material)
                       {mainTexture = CommonObject.Instance.RedShattersTexture};
        RedShatters[7] = new Material(_system8.renderer.material)
                       {mainTexture = CommonObject.Instance.RedShattersTexture};

        GreenShatters[0] = new Material(_system1.renderer.material)
                         {mainTexture = CommonObject.Instance.GreenShattersTexture};
        GreenShatters[1] = new Material(_system2.renderer.material)
                         {mainTexture = CommonObject.Instance.GreenShattersTexture};
        GreenShatters[2] = new Material(_system3.renderer.material)
                         {mainTexture = CommonObject.Instance.GreenShattersTexture};
        GreenShatters[3] = new Material(_system4.renderer.material)
                         {mainTexture = CommonObject.Instance.GreenShattersTexture};
        GreenShatters[4] = new Material(_system5.renderer.material)
                         {mainTexture = CommonObject.Instance.GreenShattersTexture};
        GreenShatters[5] = new Material(_system6.renderer.material)
                         {mainTexture = CommonObject.Instance.GreenShattersTexture};
        GreenShatters[6] = new Material(_system7.renderer.material)
                         {mainTexture = CommonObject.Instance.GreenShattersTexture};
        GreenShatters[7] = new Material(_system8.renderer.material)
                         {mainTexture = CommonObject.Instance.GreenShattersTexture};
        
        _isInitialized = true;
    }

    public void Go()
    {
        Go("BlueFigure");
    }

    /// <summary>
    /// Any tag other than the three handled ones, null included, falls back to the blue set.
    /// </summary>
    public void Go(string blockTypeTag)
    {
        Material mat1, mat2, mat3, mat4, mat5, mat6, mat7, mat8;

        switch (blockTypeTag)
        {
            case "BlueFigure":
                mat1 = BlueShatters[0];
                mat2 = BlueShatters[1];
                mat3 = BlueShatters[2];
                mat4 = BlueShatters[3];
                mat5 = BlueShatters[4];
                mat6 = BlueShatters[5];
                mat7 = BlueShatters[6];
                mat8 = BlueShatters[7];
                break;
            case "RedFigure":
                mat1 = RedShatters[0];
                mat2 = RedShatters[1];
                mat3 = RedShatters[2];
                mat4 = RedShatters[3];
                mat5 = RedShatters[4];
                mat6 = RedShatters[5];
                mat7 = RedShatters[6];
                mat8 = RedShatters[7];
                break;
            case "GreenFigure":
                mat1 = GreenShatters[0];
                mat2 = GreenShatters[1];
                mat3 = GreenShatters[2];
                mat4 = GreenShatters[3];
                mat5 = GreenShatters[4];
                mat6 = GreenShatters[5];
                mat7 = GreenShatters[6];
                mat8 = GreenShatters[7];
                break;
            default:
                mat1 = BlueShatters[0];
                mat2 = BlueShatters[1];
                mat3 = BlueShatters[2];
                mat4 = BlueShatters[3];
                mat5 = BlueShatters[4];
                mat6 = BlueShatters[5];
                mat7 = BlueShatters[6];
                mat8 = BlueShatters[7];
                break;
        }

        // Each system gets the slot of the chosen set that was built from its own material.
        _system1.renderer.material = mat1;
        _system2.renderer.material = mat2;
        _system3.renderer.material = mat3;
        _system4.renderer.material = mat4;
        _system5.renderer.material = mat5;
        _system6.renderer.material = mat6;
        _system7.renderer.material = mat7;
        _system8.renderer.material = mat8;

        ParticleSystem[] debris = {_system1, _system2, _system3, _system4, _system5, _system6, _system7, _system8};

        // The count rises before the total is chosen, so this piece counts toward the five.
        _brokenBlockCount++;
        _isBroken = true;
        int debrisCount = _brokenBlockCount >= 5 ? Common.DebrisAiCount : Common.DebrisCount;
        
        // Each pass emits one particle from each of the first min(debrisCount, 8) systems. It then
        // takes 8 off, or ends when fewer than 8 remain. With 20, the passes emit 8, 8 and 4 (20
        // to 12 to 4 to 0), 20 in all. With exactly 8 there is one pass, and zero or less emits
        // nothing.
        while (debrisCount > 0)
        {
            for (int i = 0; i < debrisCount; i++)
            {
                if (i < debris.Length)
                {
                    debris[i].Emit(1);
                }
                else
                {
                    break;
                }
            }

            if (debrisCount < debris.Length)
            {
                debrisCount = 0;
            }
            else
            {
                debrisCount -= debris.Length;
            }
        }

        // The three-second delay lets the particles play out, and OnDestroy then lowers the shared
        // count.
        Destroy(gameObject, 3);
    }
}
