using AED_WN_CSharp;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AED_NT
{
    public class AED_History
    {
        // Define a node in a history list //
        public struct AEDHistory
        {
            public AEDWNAdapter.SearchList word;
            public int pageIndex;
            public int scrollPix;
        }

        // The history list stores the words that have been searched //
        List<AEDHistory> _historyList;
        public List<AEDHistory> HistoryList { get { return _historyList; } }

        // Return the length of the history list //
        public int Count
        {
            get { return _historyList.Count; }
        }

        int _currentIndex = -1;

      

        public AED_History()
        {
            _historyList = new List<AEDHistory>();
        }

        /// <summary>
        /// Add a history node into the history list.
        /// </summary>
        /// <param name="history"> The node that will be added into the history list. </param>
        public void Add(AEDHistory history)
        {
            // If the start index is pointing inside the list //
            if (_currentIndex >= 0)
            {
                // Delete all the after history //
                while (true)
                {
                    if (_currentIndex == _historyList.Count - 1)
                        break;
                    else
                        _historyList.RemoveAt(_currentIndex + 1);
                }
            }

            // Add the node into the history list //
            _historyList.Add(history);

            // Move the pointer to the last node //
            _currentIndex = _historyList.Count - 1;
        }

        /// <summary>
        /// Update the page index of current history node.
        /// </summary>
        /// <param name="pageIndex"> The new page index value. </param>
        public void Update_Current( int pageIndex )
        {
            // If the history list is not empty //
            if( _currentIndex >= 0 )
            {
                _historyList[ _currentIndex ] = new AEDHistory()
                {
                    word = _historyList[ _currentIndex ].word,
                    pageIndex = pageIndex,
                    scrollPix = _historyList[ _currentIndex ].scrollPix
                };
            }
        }

        /// <summary>
        /// Check if the back function can be used.
        /// </summary>
        public bool IsBackOK { get { return _currentIndex > 0; } }

        /// <summary>
        /// Check if the forward function can be used.
        /// </summary>
        public bool IsForwardOK { get { return _currentIndex < _historyList.Count - 1; } }

        /// <summary>
        /// Move back to the previous node in the history list.
        /// </summary>
        /// <returns> Return the previous node. </returns>
        public AEDHistory Back()
        {
            _currentIndex--;
            if (_currentIndex < 0)
                _currentIndex = 0;
            return _historyList[_currentIndex];
        }

        /// <summary>
        /// Move forward to the following node in the history list.
        /// </summary>
        /// <returns> Return the following node. </returns>
        public AEDHistory Forward()
        {
            _currentIndex++;
            if (_currentIndex >= _historyList.Count)
                _currentIndex = _historyList.Count - 1;
            return _historyList[_currentIndex];
        }
    }
}
