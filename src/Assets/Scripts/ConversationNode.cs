/*
 * Stores a dialogue node's lines and its button set. addStatement word-wraps each line as it is
 * added, and addButton configures an existing button in the set.
 */
using System.Collections.Generic;

public class ConversationNode {
    public string[] statements;
    public RPGButtonSet buttonSet;
    public int currentStatement;
    public int totalStatements;
    
    private List<ConversationNodeQuestCondition> _questConditions;
    
    private int maxCharsPerLine = 30;
    
    public ConversationNode(){
        statements = new string[MAX_STATEMENTS];
        buttonSet = new RPGButtonSet();
        currentStatement = 0;
        totalStatements = 0;
    }
    
    public void reset(){
        buttonSet.reset();
    }
    
    /// <summary>
    /// Static, so it is set up before any constructor runs, even though it is declared below the
    /// constructor.
    /// </summary>
    private static int MAX_STATEMENTS = 100;
    
    public void addStatement(string newStatement){
        // Statements past 100 are dropped without notice.
        if (totalStatements < MAX_STATEMENTS){
            string wrappedStatement = "";
            int currentCharCount = 0;
            
            for (int i = 0; i < newStatement.Length; i++){
                if (newStatement.Substring(i, 1) == " "){
                    // Wrapping only happens at a space once more than 30 characters are on the
                    // line, so lines can run past 30; a 31-letter word followed by a space gets a
                    // newline in place of that space.
                    if (currentCharCount > maxCharsPerLine){
                        wrappedStatement += "\n";
                        currentCharCount = 0;
                    } else {
                        wrappedStatement += " ";
                        currentCharCount++;
                    }
                } else {
                    wrappedStatement += newStatement.Substring(i, 1);
                    currentCharCount++;
                }
            }
            
            statements[totalStatements] = wrappedStatement;
            totalStatements++;
        }
    }
    
    /// <summary>
    /// newButtonIndex must already exist in buttonSet.buttons.
    /// </summary>
    public void addButton(int newButtonIndex, string newCaption, int newActionCode, int newActionArg){
        buttonSet.buttons[newButtonIndex].setup(newCaption, newActionCode, newActionArg);
    }
}

public class ConversationNodeQuestCondition {
    public int index;
    public bool desiredValue;
}
