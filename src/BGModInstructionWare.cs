/*
 * Handles background-modifier tags on a background place found by its place tag. Run sends ADD and
 * REPLACE to Add and REMOVE to Remove; a mode matching none of these does nothing. Add builds a
 * signed target vector from the split position options, then sets up a Bounce or Scale modifier
 * and starts it. Both paths do nothing when no active place has the given name.
 */
using System;
using Architecture;
using PRIRETRO;
using UnityEngine;
using CommandLine;
using Background;
using Commands;
using Cysharp.Threading.Tasks;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;

namespace Dialogue
{
    public class BGModInstructionWare : InstructionWareBase
    {
        private readonly BackgroundManager _backgroundManager;

        public BGModInstructionWare(CommandManager commandManager, BackgroundManager backgroundManager) : base(
            commandManager)
        {
            _backgroundManager = backgroundManager;
        }

        public override Type GetVerbHandlingType() => typeof(BGModVerbOption);

        public override void Run(object typeVerb, string tag)
        {
            var verb = typeVerb as BGModVerbOption;

            // ADD and REPLACE take the same path; the place's add-or-replace call decides which of
            // the two happens.
            if (verb.Mode.EqualsAnyEx(new[] { "ADD", "REPLACE" }))
            {
                Add(verb);
            }

            if (verb.Mode.EqualsEx("REMOVE"))
            {
                Remove(verb);
            }
        }

        private void Add(BGModVerbOption verb)
        {
            IBGModifier bgMod = null;
            // Each axis arrives as a value plus an IsMinus flag, e.g. positionTargetX 2 with
            // positionTargetXIsMinus set gives -2.
            var pX = verb.PositionTargetXIsMinus ? -verb.PositionTargetX : verb.PositionTargetX;
            var pY = verb.PositionTargetYIsMinus ? -verb.PositionTargetY : verb.PositionTargetY;
            var pZ = verb.PositionTargetZIsMinus ? -verb.PositionTargetZ : verb.PositionTargetZ;

            if (verb.Id.EqualsEx("Bounce"))
            {
                var bounceBgMod = new BounceBGMod();
                bounceBgMod.SetupData(verb.BounceTimes, new Vector3(pX, pY, pZ), verb.Duration);
                bgMod = bounceBgMod;
            }
            else if (verb.Id.EqualsEx("Scale"))
            {
                var scaleBgMod = new ScaleBGMod();
                scaleBgMod.SetupData(new Vector3(pX, pY, pZ), verb.Duration);
                bgMod = scaleBgMod;
            }

            // Any id other than Bounce or Scale (case-insensitive) leaves bgMod null, and the tag
            // is dropped.
            if (bgMod == null) return;
            _backgroundManager.GetActiveBackgroundPlaceByName(verb.PlaceTag)?.AddReplaceAndStartBackgroundModifierAsync(bgMod);
        }

        private void Remove(BGModVerbOption verb)
        {
            var backgroundPlaceByName = _backgroundManager.GetActiveBackgroundPlaceByName(verb.PlaceTag);
            if (backgroundPlaceByName == null) return;
            // The flag is true only when Duration is above zero: the default 0.5 gives true, 0
            // gives false. The returned task is not awaited.
            backgroundPlaceByName.StopCompleteRemoveBackgroundModifierAsync(verb.Id, verb.Duration > 0).Forget();
        }
    }
}
