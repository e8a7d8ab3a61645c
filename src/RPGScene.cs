/*
 * Holds up to ten NPCs and a background texture name for one scene, and picks which button set the
 * UI shows. getCurrentButtonSet checks in a fixed order: an open NPC conversation comes first,
 * then the area menu, then the mission menu, then the mission dilemma menu, and otherwise the NPC
 * picker that updateNPCMenu builds. A currentNPC of -1 means no conversation is open. reset,
 * selectNPC and leaveConversation are the only methods that change it. leaveArea, showMissionMenu
 * and showMissionDilemma each set one flag and clear the other two, so at most one of those menus
 * is ever active.
 */
using UnityEngine;

public class RPGScene
{
    private const int MAX_NPCS = 10;
    private const int MAX_BUTTON_SETS = 20;

    public readonly string sceneName;
    private string bgTextureName;
    private RPGNPC[] npcs;
    private int totalNPCs;
    private int currentNPC;
    private RPGButtonSet npcMenu;
    public RPGButtonSet areaMenu;
    public RPGButtonSet missionMenu;
    private RPGButtonSet missionDilemmaMenu;
    public int showNPCAtStart;
    private bool leavingArea;
    private bool showingMissionMenu;
    private bool showingMissionDilemma;

    public RPGScene(string newSceneName, string newBGTextureName)
    {
        bgTextureName = newBGTextureName;
        sceneName = newSceneName;
        npcs = new RPGNPC[MAX_NPCS];
        npcMenu = new RPGButtonSet();
        areaMenu = new RPGButtonSet();
        missionDilemmaMenu = new RPGButtonSet();

        // Within the first six slots, "Yes" goes in slot 2 (action 9) and "No" in slot 5 (action
        // 18). The other four slots are hidden.
        missionDilemmaMenu.buttons[2].visible = true;
        missionDilemmaMenu.buttons[2].caption = "Yes";
        missionDilemmaMenu.buttons[2].actionCode = 9;
        missionDilemmaMenu.buttons[2].actionArg = 0;
        missionDilemmaMenu.buttons[1].visible = false;
        missionDilemmaMenu.buttons[0].visible = false;

        missionDilemmaMenu.buttons[5].visible = true;
        missionDilemmaMenu.buttons[5].caption = "No";
        missionDilemmaMenu.buttons[5].actionCode = 18;
        missionDilemmaMenu.buttons[5].actionArg = 0;
        missionDilemmaMenu.buttons[4].visible = false;
        missionDilemmaMenu.buttons[3].visible = false;
        currentNPC = 0;
        totalNPCs = 0;
        showNPCAtStart = 0;
    }

    public bool isShowingMissionMenu
    {
        get { return showingMissionMenu; }
    }

    public void addNPC(RPGNPC newNPC)
    {
        // Once ten NPCs are stored, further NPCs are ignored and never loaded.
        if (totalNPCs < MAX_NPCS)
        {
            // The NPC is loaded before it is stored, so its saved state is in place before the
            // menu lists it.
            newNPC.load();
            npcs[totalNPCs] = newNPC;
            totalNPCs++;
            updateNPCMenu();
        }
    }

    private void updateNPCMenu()
    {
        // Clear all buttons first
        for (int i = 0; i < 6; i++)
        {
            npcMenu.buttons[i].visible = false;
        }

        // Fill in ones for each NPC
        for (int i = 0; i < totalNPCs; i++)
        {
            npcMenu.buttons[i].caption = "Talk to " + npcs[i].npcName;
            npcMenu.buttons[i].actionCode = 10;
            npcMenu.buttons[i].actionArg = i;
            npcMenu.buttons[i].visible = true;
        }

        // And Finally "Leave"
        npcMenu.buttons[totalNPCs].caption = "Leave";
        // "Leave" goes in the slot right after the last NPC. For example, with three NPCs, slots 0
        // to 2 are "Talk to" buttons and slot 3 is "Leave".
        npcMenu.buttons[totalNPCs].actionCode = 1;
        npcMenu.buttons[totalNPCs].actionArg = 0;
        npcMenu.buttons[totalNPCs].visible = true;
    }

    public void reset()
    {
        // With exactly one NPC the scene opens straight into that conversation. With zero or
        // several NPCs it opens on the NPC picker (-1).
        if (totalNPCs == 1)
        {
            currentNPC = 0;
        }
        else
        {
            currentNPC = -1;
        }
        leavingArea = false;
        for (int i = 0; i < totalNPCs; i++)
        {
            npcs[i].reset();
        }
    }

    public bool isLeavingArea
    {
        get { return leavingArea; }
    }

    public RPGButtonSet getCurrentButtonSet()
    {
        // An open conversation hides every scene menu, whatever the flags say.
        if (getCurrentNPC() != null)
        {
            return getCurrentNPC().getCurrentButtonSet();
        }
        if (leavingArea)
        {
            return areaMenu;
        }
        if (showingMissionMenu)
        {
            return missionMenu;
        }
        if (showingMissionDilemma)
        {
            return missionDilemmaMenu;
        }
        return npcMenu;
    }

    public RPGNPC getCurrentNPC()
    {
        if (currentNPC != -1)
        {
            // Any index other than -1 is used directly as an array index into npcs.
            return npcs[currentNPC];
        }
        return null;
    }

    public string getBGTextureName()
    {
        return bgTextureName;
    }

    public int getCurrentNPCIndex()
    {
        return currentNPC;
    }

    public void leaveConversation()
    {
        currentNPC = -1;
    }

    public void selectNPC(int newNPCIndex)
    {
        // reset is called on the chosen NPC every time it is selected.
        currentNPC = newNPCIndex;
        npcs[currentNPC].reset();
    }

    public void leaveArea()
    {
        showingMissionMenu = false;
        showingMissionDilemma = false;
        leavingArea = true;
    }

    public void showMissionMenu()
    {
        leavingArea = false;
        showingMissionDilemma = false;
        showingMissionMenu = true;
    }

    public void showMissionDilemma()
    {
        leavingArea = false;
        showingMissionDilemma = true;
        showingMissionMenu = false;
    }

    public void enterArea()
    {
        leavingArea = false;
    }

    public void setAreaMenu(RPGButtonSet newMenu)
    {
        int j = 0;

        // Clear all buttons first
        for (int i = 0; i < 6; i++)
        {
            areaMenu.buttons[i].visible = false;
        }

        for (int i = 0; i < 6; i++)
        {
            // Skip the button that leads to the current scene itself
            if(newMenu.buttons[i].visible && newMenu.buttons[i].caption != sceneName)
            {
                // Kept buttons are packed from slot 0 upward. For example, if the source shows
                // "Town" in slot 0, this scene in slot 1 and "Forest" in slot 3, the result is
                // Town in slot 0 and Forest in slot 1.
                areaMenu.buttons[j].visible = true;
                areaMenu.buttons[j].caption = newMenu.buttons[i].caption;
                areaMenu.buttons[j].actionCode = newMenu.buttons[i].actionCode;
                areaMenu.buttons[j].actionArg = newMenu.buttons[i].actionArg;
                j++;
            }
        }
    }

    public void save()
    {
        // Walks the whole fixed-size array and skips the null slots past totalNPCs.
        for (int i = 0; i < npcs.Length; i++)
        {
            if (npcs[i] != null)
            {
                npcs[i].save();
            }
        }
    }

    public void load()
    {
        for (int i = 0; i < npcs.Length; i++)
        {
            if (npcs[i] != null)
            {
                npcs[i].load();
            }
        }
    }
}
