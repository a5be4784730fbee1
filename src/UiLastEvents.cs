/*
 * Shows a short, fading list of recent messages posted through the static AddEvent. Start
 * registers this instance, and each new message resets the fade. Once the list would exceed the
 * number of text slots, the oldest message drops out and the shown numbering advances. Update
 * fades the group over timeToWait seconds, then clears the list, the numbering and the text.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class UiLastEvents : MonoBehaviour
{
    public float timeToWait = 5f;

    public TextMeshProUGUI[] textPositions;
    private CanvasGroup _canvasGroup;
    private int _itemCount = 1;

    private static UiLastEvents UiEvents;

    private Queue<string> _lastOccouredEvents;
    private float _countdown = 0;


    public static void AddEvent(string text)
    {
        // Messages posted before any instance has run Start are dropped silently.
        UiEvents?.Add(text);
    }

    // Start is called before the first frame update
    void Start()
    {
        UiEvents = this;
        _lastOccouredEvents = new Queue<string>();
        _canvasGroup = GetComponent<CanvasGroup>();
    }

    private void Add(string s)
    {
        _countdown = 0;

        if (_lastOccouredEvents == null)
        {
            _lastOccouredEvents = new Queue<string>();
        }
        // With 3 slots, a fourth message drops the first and raises _itemCount to 2, so the lines
        // read (2), (3), (4).
        if (_lastOccouredEvents.Count >= textPositions.Length)
        {
            _lastOccouredEvents.Dequeue();
            _itemCount++;
        }
        _lastOccouredEvents.Enqueue(s);
        UpdateTextBoxes(_lastOccouredEvents.ToArray());
    }

    private void UpdateTextBoxes(string[] events)
    {
        for (int i = 0; i < events.Length; i++)
        {
            var number = _itemCount + i;
            textPositions[i].SetText($"{events[i]}   ({number})");
        }
    }
    private void OnDisable()
    {
        _lastOccouredEvents = null;
    }

    private void Update()
    {
        _countdown += Time.deltaTime;
        if (_countdown > timeToWait)
        {
            _lastOccouredEvents = new Queue<string>();
            _itemCount = 1;
            _canvasGroup.alpha = 0;

            for (int i = 0; i < textPositions.Length; i++)
            {
                textPositions[i].SetText(" ");
            }
            return;
        }

        // Alpha falls linearly: 2.5 of 5 seconds gives 0.5.
        _canvasGroup.alpha = 1 - _countdown / timeToWait;
    }
}
