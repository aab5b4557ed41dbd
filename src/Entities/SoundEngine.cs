/*
 * Declares an empty class whose only member is a parameterless constructor.
 */
using Microsoft.Xna.Framework.Audio;
using FlatRedBall;

namespace Reactions.Entities
{
    class SoundEngine
    {
        public SoundEngine() { }
    }
   
}
