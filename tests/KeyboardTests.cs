using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ProjectAsteroid.Tests
{
    public class KeyboardTests
    {
        private readonly CharacterActionsData actions = ScriptableObject.CreateInstance<CharacterActionsData>();

        public KeyboardTests()
        {
            Engine.AddScene(0, () => new GameObject("Player").AddComponent<KeyboardInput>().Set("actionsData", actions));
            Engine.Open(0);
        }

        [Fact]
        public void HeldKeysSetMoveFlagsAndFire1TurnsFireEnergyOnUntilReleased()
        {
            Frame("W");
            Assert.True(actions.MoveForward);
            Frame("W", "S");
            Assert.False(actions.MoveForward || actions.MoveBack);
            Frame("Fire1");
            Frame("Fire1");
            Assert.True(actions.FireEnergy);
            Frame();
            Assert.False(actions.FireEnergy);
        }

        private static void Frame(params string[] held)
        {
            Input.Feed(held, 0, 0);
            Engine.Frame(0.02f);
        }
    }
}
