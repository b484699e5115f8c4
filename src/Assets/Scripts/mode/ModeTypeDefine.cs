/*
 * Maps listed ModeType values to fixed string names through one static table that all callers
 * share.
 */
using System.Collections.Generic;
using UnityEngine;

public class ModeTypeDefine {
    /// <summary>
    /// Readonly fixes only the reference, so entries can still change; indexing with an unlisted
    /// ModeType throws KeyNotFoundException, and MapEditMode's name differs from its enum name.
    /// </summary>
    public static readonly Dictionary<ModeType, string> modeTypeDefineDic = new Dictionary<ModeType, string>() { 
		{ModeType.attackMode,"AttackMode"},
        {ModeType.editMode,"EditMode"},
        {ModeType.checkMode,"CheckMode"},
        {ModeType.homeMode,"HomeMode"},
        {ModeType.solutionMode,"SolutionMode"},
        {ModeType.replayMode,"ReplayMode"},
        {ModeType.guideAttackMode,"GuideAttackMode"},
        {ModeType.guideReplayMode,"GuideReplayMode"},
        {ModeType.guideEditMode,"GuideEditMode"},
        {ModeType.admiEditMapMode,"AdmiEditMapMode"},
        {ModeType.cultivateEditMode,"CultivateEditMode"},
		{ModeType.MapEditMode,"MapAndLevelUpEditMode"},
    };
}
