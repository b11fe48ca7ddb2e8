/*
 * Checks how the extended ground material manager turns weather, snow level, tire chains and tire
 * pressure into grip and drag on the physics ground materials, plus the copy helpers in
 * GroundUtils. Build creates a ground manager with three ground materials and two extended
 * entries, steps the host, sets the rumble option and only then initializes the manager, which
 * links each ground material to its extended entry by physic material. Every test after that reads
 * the resulting grip and drag, so the per-weather values chosen in Build determine which entry the
 * asserted numbers come from.
 */
using System.Collections.Generic;
using UnityEngine;
using VehicleDynamics;
using VehiclePhysics;
using Xunit;
using Weather = VehicleDynamics.WeatherGroundMaterialData.Weather;
using Snow = VehicleDynamics.EnvironmentService.ThicknessSnowMode;

namespace Tests.VehicleHelpers;

public class GroundMaterialTests
{
    /// <summary>
    /// Set by Build and read by the tests, so Build must run first in each test.
    /// </summary>
    private PhysicMaterial asphaltPm, dirtPm;
    private GroundMaterial asphalt, dirt;
    private ExtendedGroundMaterialManager manager;

    private static WeatherGroundMaterialData W(Weather w, float min, float max, float drag = 0)
    {
        return new WeatherGroundMaterialData { weather = w, grip = new Vector2(min, max), drag = drag };
    }

    // A ground manager with asphalt (twice, one physic material) and dirt, and their extended entries.
    private void Build(bool rumbleFirst)
    {
        Host.NewScene("ground");
        asphaltPm = new PhysicMaterial();
        dirtPm = new PhysicMaterial();
        var go = new GameObject("Ground");
        asphalt = new GroundMaterial { physicMaterial = asphaltPm };
        dirt = new GroundMaterial { physicMaterial = dirtPm };
        // The third ground material reuses asphaltPm, so two ground materials share one physic
        // material, yet the physic-material list below holds it only once.
        go.AddComponent<VPGroundMaterialManager>().groundMaterials = new[] { asphalt, dirt, new GroundMaterial { physicMaterial = asphaltPm } };
        manager = go.AddComponent<ExtendedGroundMaterialManager>();
        manager.rumbleEffect = go.AddComponent<VPGroundRumbleEffect>();
        var all = new List<Weather> { Weather.Dry, Weather.Wet, Weather.Icy, Weather.Chains, Weather.Snow15, Weather.Snow30, Weather.Snow40 };
        manager.extendedGroundMaterials = new List<ExtendedGroundMaterial>
        {
            new ExtendedGroundMaterial { name = "asphalt", physicMaterial = asphaltPm, hasRumbleEffect = true, groundCategory = ExtendedGroundMaterial.GroundCategory.Asphalt,
                weathers = all.ConvertAll(w => W(w, 0.1f * (int)w, 0.1f * (int)w + 0.2f, (int)w)) },
            new ExtendedGroundMaterial { name = "dirt", physicMaterial = dirtPm, groundCategory = ExtendedGroundMaterial.GroundCategory.Dirt,
                weathers = new List<WeatherGroundMaterialData> { W(Weather.Dry, 0.6f, 0.8f), W(Weather.Wet, 0.3f, 0.5f) } },
        };
        Host.Step();
        // The rumble option is set before initialization; with true, only the entry marked
        // hasRumbleEffect (asphalt) receives the manager's effect.
        manager.ActivateRumbleEffect(rumbleFirst);
        manager.InitializationManager();
    }

    [Fact]
    public void InitializationLinksMaterialsAndWeatherSetsGripAndDrag()
    {
        Build(true);

        Assert.Same(manager.rumbleEffect, asphalt.rumbleEffect);
        Assert.Null(dirt.rumbleEffect);
        Assert.Same(manager.extendedGroundMaterials[0], asphalt.customData);

        // Wet at factor 1 takes the top of its range: asphalt 0.1–0.3 gives 0.3 with drag 1, and
        // dirt 0.3–0.5 gives 0.5.
        manager.UpdateWeather(Weather.Wet, 1f);
        Assert.Equal(0.3f, asphalt.grip, 4);
        Assert.Equal(1f, asphalt.drag);
        Assert.Equal(0.5f, dirt.grip, 4);

        // The -0.2 offset applies only to the Dirt category: dirt goes from 0.5 to 0.3 and asphalt
        // stays at 0.3.
        manager.UpdateTirePressure(-0.2f, new[] { ExtendedGroundMaterial.GroundCategory.Dirt });
        Assert.Equal(0.3f, dirt.grip, 4);
        Assert.Equal(0.3f, asphalt.grip, 4);

        Assert.Same(manager.extendedGroundMaterials[1], manager.GetExtendedGroundMaterial(dirtPm));
        Assert.Same(manager.extendedGroundMaterials[0], manager.GetExtendedGroundMaterial("asphalt"));
        Assert.Same(dirt, manager.GetGroundMaterial(dirtPm));
        Assert.Equal(new[] { asphaltPm, dirtPm }, manager.GetExistentPhysicMaterials());
        Assert.True(manager.IsValid());
        // One extended entry without a physic material makes the whole manager invalid.
        manager.extendedGroundMaterials[1].physicMaterial = null;
        Assert.False(manager.IsValid());
    }

    [Fact]
    public void WeatherReachesGroundOnlyWithoutSnowAndComesBackAtSnow0()
    {
        Build(false);
        Assert.Null(asphalt.rumbleEffect);
        // Snow30's entry spans 0.5–0.7 with drag 5, and the grip lands at 0.6, the middle of that
        // range.
        manager.UpdateSnowLevel(Snow.Snow30);
        Assert.Equal(0.6f, asphalt.grip, 4);

        // Under snow the weather change does not reach the ground: grip stays 0.6 and drag stays
        // at Snow30's 5.
        manager.UpdateWeather(Weather.Wet, 0f);
        Assert.Equal(0.6f, asphalt.grip, 4);
        Assert.Equal(5f, asphalt.drag);

        // Snow0 applies the stored Wet weather at factor 0: asphalt 0.1 with drag 1, dirt 0.3.
        manager.UpdateSnowLevel(Snow.Snow0);
        Assert.Equal(0.1f, asphalt.grip, 4);
        Assert.Equal(1f, asphalt.drag);
        Assert.Equal(0.3f, dirt.grip, 4);
    }

    [Fact]
    public void ChainsOnIcyUseChainsPresetAndOffRestoresIcy()
    {
        Build(false);
        manager.UpdateWeather(Weather.Icy, 0f);
        // Icy at factor 0 gives 0.3, the bottom of Icy's 0.3–0.5 range.
        Assert.Equal(0.3f, asphalt.grip, 4);

        manager.UpdateWeatherWithChains(true);
        // Chains give 0.8 with drag 7, the middle of the Chains entry's 0.7–0.9.
        Assert.Equal(0.8f, asphalt.grip, 4);
        Assert.Equal(7f, asphalt.drag);

        manager.UpdateWeatherWithChains(false);
        // Removing the chains gives 0.4 with drag 3, the middle of the Icy range rather than the
        // factor-0 value it had before.
        Assert.Equal(0.4f, asphalt.grip, 4);
        Assert.Equal(3f, asphalt.drag);

        // Chains fitted before icy weather arrives switch to the preset at once.
        manager.UpdateWeather(Weather.Dry, 0f);
        manager.UpdateWeatherWithChains(true);
        // On Dry weather the chains change nothing: Dry at factor 0 stays at grip 0.
        Assert.Equal(0f, asphalt.grip, 4);
        manager.UpdateWeather(Weather.Icy, 1f);
        // Icy weather arriving while chains are on switches straight to the chains value of 0.8.
        Assert.Equal(0.8f, asphalt.grip, 4);
    }

    [Fact]
    public void ChainsOnIcyKeepTheSnowPresetUntilSnow0()
    {
        Build(false);
        manager.UpdateSnowLevel(Snow.Snow30);
        manager.UpdateWeatherWithChains(true);
        manager.UpdateWeather(Weather.Icy, 0f);
        // While Snow30 is active, chains with Icy weather keep the snow value of 0.6, whether the
        // chains are on or off.
        Assert.Equal(0.6f, asphalt.grip, 4);
        manager.UpdateWeatherWithChains(false);
        Assert.Equal(0.6f, asphalt.grip, 4);
        manager.UpdateWeatherWithChains(true);
        manager.UpdateSnowLevel(Snow.Snow0);
        // At Snow0, with chains on and Icy weather stored, the chains value of 0.8 applies.
        Assert.Equal(0.8f, asphalt.grip, 4);
    }

    [Fact]
    public void CopiesRemapOrShareReferencesAndOwnTheirWeathers()
    {
        Host.NewScene("copy");
        var marks = new GameObject("Marks").AddComponent<VPGroundMarksRenderer>();
        var rumble = new GameObject("Rumble").AddComponent<VPGroundRumbleEffect>();
        var other = new GameObject("Other");
        var otherMarks = new GameObject("Marks").AddComponent<VPGroundMarksRenderer>();
        otherMarks.transform.SetParent(other.transform);
        otherMarks.gameObject.SetActive(false);
        var gm = new GroundMaterial { grip = 0.7f, drag = 2, marksRenderer = marks, rumbleEffect = rumble, physicMaterial = new PhysicMaterial(), surfaceType = GroundMaterial.SurfaceType.Soft };

        // Copying onto another root picks the marks renderer with the same name under that root,
        // even if it is inactive; the rumble effect has no match there and becomes null.
        var remapped = GroundUtils.Copy(gm, other.transform);
        Assert.Same(otherMarks, remapped.marksRenderer);
        Assert.Null(remapped.rumbleEffect);
        Assert.Equal((GroundMaterial.SurfaceType.Soft, 0.7f), (remapped.surfaceType, remapped.grip));

        // Without a root, references are shared with the source.
        Assert.Same(rumble, GroundUtils.Copy(gm).rumbleEffect);
        var dest = new GroundMaterial();
        GroundUtils.CopyTo(gm, dest);
        Assert.Same(marks, dest.marksRenderer);
        Assert.Equal(2f, dest.drag);

        var ext = new ExtendedGroundMaterial { name = "mud", rough = 0.4f, physicMaterial = gm.physicMaterial,
            weathers = new List<WeatherGroundMaterialData> { W(Weather.Wet, 0.2f, 0.4f, 3) } };
        // The weather list is copied deeply: changing the source's drag afterwards leaves the copy
        // at 3.
        var copy = GroundUtils.Copy(ext);
        Assert.Equal(("mud", 0.4f, new Vector2(0.2f, 0.4f)), (copy.name, copy.rough, copy.weathers[0].grip));
        ext.weathers[0].drag = 9;
        Assert.Equal(3f, copy.weathers[0].drag);
    }
}
