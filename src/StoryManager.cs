/*
 * Gathers the story row IDs for the level and marks the level as seen in PlayerPrefs, so its
 * dialogue plays only once. It builds a clickable board with name and dialogue texts on first use,
 * and each click advances one line. After the last line, or at once when there are no lines, it
 * calls the finish action.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The dialogue before a level (story rows of the level with trigger 1), shown the first time the
// level starts: each tap on the story board shows the next line, and the last tap goes on.
public class StoryManager
{
    private static StoryManager m_instance = new StoryManager();
    private List<string> m_lines = new List<string>();
    private int m_index;
    private Action m_onFinish;
    private GameObject m_board;
    private Text m_nameText;
    private Text m_dialogueText;

    public static StoryManager Instance
    {
        get { return m_instance; }
    }

    public void ShowStory(int _level, Action _onFinish)
    {
        m_onFinish = _onFinish;
        m_lines.Clear();
        m_index = 0;
        string key = "Story" + _level;
        CSVReader csv = story.Instance();
        // When the level's key is already 1, the loop never runs, m_lines stays empty, and the
        // finish action runs straight away.
        for (int i = 0; PlayerPrefs.GetInt(key, 0) == 0 && i < csv.num(); i++)
        {
            if (csv.get(i, "level") == _level.ToString() && csv.get(i, "trigger") == "1")
            {
                m_lines.Add(csv.get(i, "ID"));
            }
        }
        if (m_lines.Count == 0)
        {
            _onFinish();
            return;
        }
        PlayerPrefs.SetInt(key, 1);
        // The board is built once and reused; Unity's null check also rebuilds it after the board
        // object is destroyed.
        if (m_board == null)
        {
            m_board = new GameObject("StoryBoard");
            m_board.AddComponent<Button>().onClick.AddListener(Next);
            m_nameText = new GameObject("Name").AddComponent<Text>();
            m_nameText.transform.SetParent(m_board.transform);
            m_dialogueText = new GameObject("Dialogue").AddComponent<Text>();
            m_dialogueText.transform.SetParent(m_board.transform);
        }
        m_board.SetActive(true);
        ShowLine();
    }

    private void ShowLine()
    {
        string id = m_lines[m_index];
        m_nameText.text = story.Instance().getById(id, "people_name");
        m_dialogueText.text = story.Instance().getById(id, "dialogue");
        string voice = story.Instance().getById(id, "voice");
        if (voice != "-1")
        {
            AudioMusicManager.PlayEffectByID(voice);
        }
    }

    private void Next()
    {
        // With three lines, the first two taps show lines two and three; the third tap makes the
        // index 3, hides the board and finishes.
        m_index++;
        if (m_index < m_lines.Count)
        {
            ShowLine();
            return;
        }
        m_board.SetActive(false);
        m_onFinish();
    }
}
