using Ardalis.SmartEnum;

namespace Background
{
    /// <summary>
    /// How a new picture takes the place of the old one.
    /// </summary>
    public sealed class BackgroundChangeMode : SmartEnum<BackgroundChangeMode>
    {
        public static readonly BackgroundChangeMode REPLACE = new BackgroundChangeMode(nameof(REPLACE), 0);

        private BackgroundChangeMode(string name, int value) : base(name, value)
        {
        }

        /// <summary>
        /// By name in any case; null for an unknown mode.
        /// </summary>
        public static explicit operator BackgroundChangeMode(string name) =>
            name != null && TryFromName(name, true, out var mode) ? mode : null;
    }
}
