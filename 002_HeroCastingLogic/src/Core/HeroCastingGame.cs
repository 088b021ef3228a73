/*
 * Game setup that registers the quest system and the three dialogue systems, in that order, when
 * InitGame runs.
 */
using HeroCasting.Logic.Systems;
using Slash.GameBase;

namespace HeroCasting.Logic.Core
{
    public class HeroCastingGame : Game
    {
        public override void InitGame()
        {
            this.AddSystem<QuestSystem>();
            this.AddSystem<DialogueSystem>();
            this.AddSystem<DialogueLayerSystem>();
            this.AddSystem<DialogueOptionSystem>();
        }
    }
}
