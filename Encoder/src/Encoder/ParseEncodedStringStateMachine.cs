/*
 * Decodes one word-by-word encoded value, one char at a time. Text after a raw marker is copied to
 * Result. Text after a dictionary marker is collected as a key and replaced by its dictionary
 * value when the next marker or a '\0' arrives. A 4×4 table indexed by input class and current
 * state holds each transition's next state and output action. State 0 is the start, 1 is inside
 * raw text, 2 is inside a dictionary key, and 3 is the end, after which input is ignored.
 */
using Encoder.Extension;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Encoder
{
    public class ParseEncodedStringStateMachine : IDisposable
    {
        public string Result { get; private set; }
        public bool IsCompleted { get; private set; }

        private Dictionary<string, string> _attValuesDictionary;
        private ParseStateItem[,] _states;
        private Dictionary<char, ElementTypeEnum> _elementTypeDictionary;

        private string _storage = "";
        /// <summary>
        /// Input classes map to table rows; any char that is not a marker falls into AnySymbol.
        /// </summary>
        private Dictionary<ParseStringItemsEnum, int> _rowNumbers = new Dictionary<ParseStringItemsEnum, int>(){
                { ParseStringItemsEnum.RawValue, 0 },
                { ParseStringItemsEnum.DictValue, 1 },
                { ParseStringItemsEnum.AnySymbol, 2 },
                { ParseStringItemsEnum.ZeroTerminate, 3 },
        };

        public ParseEncodedStringStateMachine(Dictionary<char, ElementTypeEnum> elementTypeDictionary, Dictionary<string, string> attValuesDictionary)
        {
            Result = "";
            IsCompleted = false;
            _currState = 0;
            _elementTypeDictionary = elementTypeDictionary;
            _attValuesDictionary = attValuesDictionary;

            // Cells left null are invalid transitions that make Process throw: text or '\0' before
            // any marker, a raw marker right after raw text, and '\0' right after a dictionary
            // marker.
            _states = new ParseStateItem[4, 4];
            _states[0, 0] = new ParseStateItem(1, out_a);
            _states[1, 0] = new ParseStateItem(2, out_b);

            // Trace for the input dict marker, k, raw marker, a, '\0': state 2 stores k, the raw
            // marker appends the value for k and moves to state 1, a is appended, and '\0' ends in
            // state 3.
            _states[1, 1] = new ParseStateItem(2, out_e);
            _states[2, 1] = new ParseStateItem(1, out_c);
            _states[3, 1] = new ParseStateItem(3, out_d);

            _states[0, 2] = new ParseStateItem(1, out_g);
            _states[1, 2] = new ParseStateItem(2, out_g);
            _states[2, 2] = new ParseStateItem(2, out_f);
            _states[3, 2] = new ParseStateItem(3, out_h);
        }

        /// <summary>
        /// Feeds one char; once completed, further chars are ignored. Dispose clears the table, so
        /// Process must not be called after it.
        /// </summary>
        public void Process(char symbol)
        {
            if (IsCompleted) return;
            int rowIndex = getRowIndex(symbol);
            var stateItem = _states[rowIndex, _currState];
            if (stateItem == null) throw new InvalidOperationException(string.Format("Для состояния {0} и входного символа с ASCII-кодом {1:x2} не определен объект обработки данных", _currState, EncodeHelper.GetEncoding().GetBytes(new char[] { symbol }).First()));
            stateItem.Process(symbol);
            _currState = stateItem.NextState;
            if (_currState == 3) IsCompleted = true; // end point
        }
        private int _currState;


        /// <summary>
        /// '\0' is tested first; any marker other than the raw and dictionary markers throws.
        /// </summary>
        private int getRowIndex(char symbol)
        {
            ParseStringItemsEnum key = ParseStringItemsEnum.RawValue;
            if (symbol == '\0')
            {
                key = ParseStringItemsEnum.ZeroTerminate;
            }
            else
            {
                if (_elementTypeDictionary.ContainsKey(symbol))
                {
                    switch (_elementTypeDictionary[symbol])
                    {
                        case ElementTypeEnum.RawValueSymbol:
                            key = ParseStringItemsEnum.RawValue;
                            break;
                        case ElementTypeEnum.DictValueSymbol:
                            key = ParseStringItemsEnum.DictValue;
                            break;
                        default:
                            throw new InvalidOperationException("неожиданный символ в потоке данных");
                    }
                }
                else key = ParseStringItemsEnum.AnySymbol;
            }
            return _rowNumbers[key];
        }

        private void out_a(char symbol)
        {
        }

        private void out_b(char symbol)
        {
        }

        private void out_c(char symbol)
        {
            Result = Result + symbol.ToString();
        }

        private void out_d(char symbol)
        {

        }

        private void out_e(char symbol)
        {
        }

        private void out_f(char symbol)
        {
            _storage = _storage + symbol.ToString();

        }

        /// <summary>
        /// Flushes a finished key; a key missing from the dictionary makes the indexer throw
        /// KeyNotFoundException.
        /// </summary>
        private void out_g(char symbol)
        {
            
            Result = Result + _attValuesDictionary[_storage];
            _storage = "";
        }

        /// <summary>
        /// At '\0' the pending key is flushed the same way before completion.
        /// </summary>
        private void out_h(char symbol)
        {
            out_g(symbol);
        }

        #region IDispose
        public void Dispose()
        {
            for (int i = 0; i <= _states.GetUpperBound(0); i++)
            {
                for (int j = 0; j <= _states.GetUpperBound(1); j++)
                {
                    _states[i, j] = null;
                }
            }
            _states = null;
        }
        #endregion IDispose
    }

    /// <summary>
    /// One table cell: the action run on the input char and the state to move to next.
    /// </summary>
    public class ParseStateItem
    {
        public Action<char> Process { get; private set; }
        public int NextState { get; private set; }

        public ParseStateItem(int nextState, Action<char> process)
        {
            NextState = nextState;
            Process = process;
        }
    }
}
