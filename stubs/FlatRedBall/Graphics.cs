// Stand-in for the FlatRedBall engine (not the engine): layers, texts, fonts, images, animation
// chains and particle emitters. Texts, fonts, colours and alignment are kept as state; nothing
// is drawn.
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace FlatRedBall.Graphics
{
    /// <summary>
    /// A camera's layer; the stand-in keeps nothing on it, as it draws nothing.
    /// </summary>
    public class Layer { }

    public enum HorizontalAlignment { Left, Center }

    public enum ColorOperation { Texture, Add }

    /// <summary>
    /// What sprites and texts share: a colour and an alpha that AlphaRate moves, kept within 0..1.
    /// </summary>
    public class ColoredObject : PositionedObject
    {
        float mAlpha = 1;
        public float AlphaRate;
        public float Red;
        public float Green;
        public float Blue;

        public float Alpha
        {
            get { return mAlpha; }
            set { mAlpha = MathHelper.Clamp(value, 0, 1); }
        }

        protected override void OwnActivity(float seconds)
        {
            Alpha += AlphaRate * seconds;
        }
    }

    public class Text : ColoredObject
    {
        public string DisplayText;
        public BitmapFont Font;
        public HorizontalAlignment HorizontalAlignment;
        public float Scale = 1;
        public float Spacing = 1;
        public float NewLineDistance = 1.4f;

        public void SetColor(float red, float green, float blue)
        {
            Red = red;
            Green = green;
            Blue = blue;
        }

        /// <summary>
        /// Sizes the letters so that the font shows at its own pixel size through the camera.
        /// </summary>
        public void SetPixelPerfectScale(Camera camera)
        {
            Scale = Spacing = (Font == null ? 32 : Font.LineHeight) / 2f * camera.UnitsPerPixelAt(Z);
            NewLineDistance = Scale * 2;
        }
    }

    public static class TextManager
    {
        public static Text AddText(string displayText)
        {
            return AddText(displayText, null);
        }

        public static Text AddText(string displayText, BitmapFont font)
        {
            Text text = new Text { DisplayText = displayText, Font = font };
            Managers.Add(text);
            return text;
        }

        public static void RemoveText(Text text) { Managers.Remove(text); }
    }

    /// <summary>
    /// A font's page texture and the line height read from its .fnt file.
    /// </summary>
    public class BitmapFont
    {
        internal Texture2D Texture;
        internal int LineHeight;

        public BitmapFont(string textureFile, string fontFile, string contentManagerName)
        {
            Texture = FlatRedBallServices.Load<Texture2D>(textureFile, contentManagerName);
            string description = File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, fontFile));
            LineHeight = int.Parse(Regex.Match(description, @"lineHeight=(\d+)").Groups[1].Value);
        }
    }
}

namespace FlatRedBall.Graphics.Texture
{
    public class ImageData
    {
        Color[] mData;
        int mWidth;
        int mHeight;

        public ImageData(int width, int height)
        {
            mWidth = width;
            mHeight = height;
            mData = new Color[width * height];
        }

        public void Fill(Color color)
        {
            System.Array.Fill(mData, color);
        }

        public Texture2D ToTexture2D()
        {
            Texture2D texture = new Texture2D(FlatRedBallServices.GraphicsDevice, mWidth, mHeight);
            texture.SetData(mData);
            return texture;
        }
    }
}

namespace FlatRedBall.Graphics.Animation
{
    /// <summary>
    /// The textures of one chain's frames, in order.
    /// </summary>
    public class AnimationChain : List<Texture2D> { }

    /// <summary>
    /// A chain file: AnimationChain elements holding Frame elements, whose Texture is a file
    /// beside the chain file.
    /// </summary>
    public class AnimationChainList : List<AnimationChain>
    {
        internal static AnimationChainList FromFile(string fileName, string contentManagerName)
        {
            AnimationChainList chains = new AnimationChainList();
            string folder = Path.GetDirectoryName(Path.GetRelativePath(System.AppContext.BaseDirectory, fileName));
            foreach (XElement chainElement in XDocument.Load(fileName).Root.Elements("AnimationChain"))
            {
                AnimationChain chain = new AnimationChain();
                foreach (XElement frame in chainElement.Elements("Frame"))
                    chain.Add(FlatRedBallServices.Load<Texture2D>(Path.Combine(folder, (string)frame.Attribute("Texture")), contentManagerName));
                chains.Add(chain);
            }
            return chains;
        }
    }
}

namespace FlatRedBall.Graphics.Particle
{
    public enum RangeType { Radial }

    public class EmissionSettings
    {
        public float ScaleX = 1;
        public float ScaleY = 1;
        public float AlphaRate;
        public float Drag;
        public RangeType VelocityRangeType;
        public float RadialVelocityRange;
        public float RotationZVelocityRange;
    }

    /// <summary>
    /// Emits particle sprites from its place, each flying off in a random direction at up to
    /// RadialVelocityRange and fading by the settings, removed when its alpha reaches 0.
    /// </summary>
    public class Emitter : PositionedObject
    {
        public enum AreaEmissionType { Point }
        public enum RemovalEventType { Alpha0 }

        public AreaEmissionType AreaEmission;
        public int NumberPerEmission = 1;
        public RemovalEventType RemovalEvent;
        public EmissionSettings EmissionSettings = new EmissionSettings();
        public Sprite ParticleBlueprint = new Sprite();

        public virtual void Initialize() { }

        public void Emit()
        {
            System.Random random = FlatRedBallServices.Random;
            for (int i = 0; i < NumberPerEmission; i++)
            {
                Sprite particle = SpriteManager.AddSprite(ParticleBlueprint.Texture);
                double angle = random.NextDouble() * MathHelper.TwoPi;
                float speed = (float)random.NextDouble() * EmissionSettings.RadialVelocityRange;
                particle.Position = Position;
                particle.Velocity = new Vector3((float)System.Math.Cos(angle), (float)System.Math.Sin(angle), 0) * speed;
                particle.ScaleX = EmissionSettings.ScaleX;
                particle.ScaleY = EmissionSettings.ScaleY;
                particle.AlphaRate = EmissionSettings.AlphaRate;
                particle.Drag = EmissionSettings.Drag;
                particle.RotationZVelocity = ((float)random.NextDouble() * 2 - 1) * EmissionSettings.RotationZVelocityRange;
                particle.RemoveAtAlpha0 = RemovalEvent == RemovalEventType.Alpha0;
            }
        }
    }
}
