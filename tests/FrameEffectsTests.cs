/*
 * Checks per-frame visual behaviours, stepping frames after Host.Build and reading the results.
 * CoinRotation counts coins and spins only one of them. Enemys cycles its material texture and
 * RotateWeapon spins about y. AutoType types a Text out letter by letter, and CopyTextFix mirrors
 * a TextMesh. ChargeButtonTest picks an attack from how long the button was held.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FrameEffectsTests : GameTest
{
    [Fact]
    public void CoinsTurnEnemyFramesCycleAndWeaponSpins()
    {
        // The count is compared as a difference, so coins added before this test do not matter.
        int coins = CoinRotation.totalCoinCount;
        var frames = new[] { new Texture2D(2, 2), new Texture2D(2, 2), new Texture2D(2, 2) };
        var material = new Material();
        Transform coin = null, still = null, weapon = null;
        Host.Build(() =>
        {
            coin = new GameObject("Coin").AddComponent<CoinRotation>().transform;
            // Only this coin has a MeshRenderer. The second coin, which has none, stays at
            // identity rotation.
            coin.gameObject.AddComponent<MeshRenderer>();
            still = new GameObject("Coin2").AddComponent<CoinRotation>().transform;
            var enemy = new GameObject("Enemy").AddComponent<Enemys>();
            enemy.enemyTexture = frames;
            enemy.enemyMaterial = material;
            weapon = new GameObject("Weapon").AddComponent<RotateWeapon>().transform;
        });
        var shown = new List<int>();
        var yaws = new HashSet<int>();
        for (int i = 0; i < 27; i++)
        {
            Host.Step();
            shown.Add(System.Array.IndexOf(frames, material.mainTexture));
            yaws.Add((int)weapon.eulerAngles.y);
        }
        Assert.Equal(coins + 2, CoinRotation.totalCoinCount);
        // After 27 steps the spinning coin's z angle is 260/3, about 86.7 degrees.
        Assert.Equal(260f / 3, coin.eulerAngles.z, 1);
        Assert.Equal(Quaternion.identity, still.rotation);
        // The shown indices repeat 0, 1, 1, 2 every four steps, so texture 1 is on screen for two
        // steps in each cycle.
        Assert.Equal(new[] { 0, 1, 1, 2, 0, 1, 1, 2 }, shown.Take(8));
        // More than ten distinct whole-degree yaws over 27 steps shows the weapon turning about y,
        // while x stays at 0.
        Assert.True(yaws.Count > 10);
        Assert.Equal(0f, weapon.eulerAngles.x, 2);
    }

    [Fact]
    public void TextTypesOutAndCopiesTextMesh()
    {
        Text typed = null, copy = null;
        TextMesh mesh = null;
        Host.Build(() =>
        {
            typed = new GameObject("Typed").AddComponent<Text>();
            typed.text = "HELLO";
            typed.gameObject.AddComponent<AutoType>();
            mesh = new GameObject("Mesh").AddComponent<TextMesh>();
            mesh.text = "3 ACTIOS";
            copy = new GameObject("Copy").AddComponent<Text>();
            copy.gameObject.AddComponent<CopyTextFix>().TextToCopy = mesh;
        });
        Host.Step();
        // After one step only the first letter is typed, but the mesh text is already copied in
        // full.
        Assert.Equal("H", typed.text);
        Assert.Equal("3 ACTIOS", copy.text);
        Frames(0.3f);
        // "HELLO" must start with the typed text, so after 0.3 s more the text is a prefix of two
        // to four letters.
        Assert.InRange(typed.text.Length, 2, 4);
        Assert.StartsWith(typed.text, "HELLO");
        Frames(1f);
        Assert.Equal("HELLO", typed.text);
        // The changed mesh text shows up after one more step, so the copy is refreshed while
        // running, not only once.
        mesh.text = "9 ACTIOS";
        Host.Step();
        Assert.Equal("9 ACTIOS", copy.text);
    }

    [Fact]
    public void ChargeButtonGivesChargedOrNormalAttackByHoldTime()
    {
        var button = Host.Build(() => new GameObject("Charge").AddComponent<ChargeButtonTest>());
        Host.Step();
        // A 1 s hold gives a normal attack and a 2.1 s hold a charged one, so the threshold lies
        // between those two times.
        button.StartCharge();
        Frames(1f);
        button.StopCharge();
        button.StartCharge();
        Frames(2.1f);
        button.StopCharge();
        // Only log lines starting with "Do " are compared, in the order they were written.
        var attacks = Debug.Logs.Where(l => l.message.StartsWith("Do ")).Select(l => l.message);
        Assert.Equal(new[] { "Do Normal Attack", "Do Charged Attack" }, attacks);
    }
}
