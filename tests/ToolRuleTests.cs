/*
 * Checks the drag and finish rules of a single collision-enter tool built at run time inside the
 * first surgery scene. MakeTool creates a zone and the tool through the Scenes helpers, plus a
 * second zone, Beyond, 4 units to the left. It records every tool event, and the global tool-done
 * message, into one list in the order they arrive. Each test then drives the tool and compares
 * that list.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The tool rules the surgeries rest on, on a tool made under surgery 1's plate as the scenes make theirs.
/// </summary>
public class ToolRuleTests
{
    static CollisionEnterTool MakeTool(List<string> events)
    {
        Play.Start(GameData.SurgeryScenes[0]);
        BaseSurgeryController c = Play.Find("SurgeryController").GetComponent<BaseSurgeryController>();
        Transform root = c.GORoot.transform;
        BoxCollider2D zone = Scenes.Zone("RuleZone", root, 0, 0, 1);
        CollisionEnterTool tool = Scenes.Tool<CollisionEnterTool>("RuleTool", c, zone);
        Transform beyond = Scenes.Zone("Beyond", root, -4, 0, 1).transform;
        tool.OnDragStart += () => events.Add("start");
        tool.OnEnterZone += (t, zone) => events.Add("enter " + zone.name);
        tool.OnDragEnd += () => events.Add("end");
        // The tool's drag component reports when its return tween is over; that is recorded as
        // "home".
        tool.drag.OnTweenOverAction += drag => events.Add("home");
        tool.OnFinished += t => events.Add("finished");
        // The done message comes through the global Messenger rather than the tool, and it lands
        // after "finished" in the list.
        Messenger.AddListener<BaseTool>("event_tool_done", t => events.Add("done"));
        Play.Do("wait 0.1");
        // Placing the rule zone halfway between the tool and Beyond makes a drag to Beyond pass
        // over it. This runs after the 0.1-second wait.
        zone.transform.position = (tool.transform.position + beyond.position) * 0.5f;
        return tool;
    }

    [Fact]
    public void EnterComesDuringTheDragAndTheToolTweensHome()
    {
        var events = new List<string>();
        CollisionEnterTool tool = MakeTool(events);
        Vector3 home = tool.transform.localPosition;
        Play.Do("drag RuleTool onto Beyond");
        // Entering the zone is reported between start and end, so it happens during the drag.
        // "home" is added only after the tween back to the saved local position finishes.
        Assert.Equal(new[] { "start", "enter RuleZone", "end" }, events);
        Play.Do("wait 0.5");
        Assert.Equal("home", events[3]);
        Assert.Equal(home, tool.transform.localPosition);
    }

    [Fact]
    public void DisabledDragTakesNoInputAndFinishWorksOnAnInactiveTool()
    {
        var events = new List<string>();
        CollisionEnterTool tool = MakeTool(events);
        Vector3 home = tool.transform.localPosition;
        tool.drag.enabled = false;
        Play.Do("drag RuleTool onto RuleZone");
        // With the drag disabled, no event fires and the tool stays at its saved local position.
        Assert.Empty(events);
        Assert.Equal(home, tool.transform.localPosition);
        tool.gameObject.SetActive(false);
        // finishTool on an inactive object still raises finished and then the tool-done message.
        tool.finishTool();
        Assert.Equal(new[] { "finished", "done" }, events);
    }
}
