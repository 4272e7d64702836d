/*
 * Carries a yes/no answer to a question as event data. The raiser or handler fills in the question
 * text, a key for it and the answer through plain read/write properties. Nothing is checked or
 * defaulted beyond the field initial values: null strings and false.
 */
using System;

namespace SyvaRex.Client.Common.Core.ValueObjects
{
    /// <summary>
    /// Summary description for AnswerArg.
    /// </summary>
    public class AnswerArg : EventArgs
    {
        private String _Question;
        private String _QuestionKey;
        private Boolean _Answer;

        #region Constructores
        public AnswerArg() 
        { 
        }
        #endregion

        #region Propiedades
        public String Question
        {
            get { return _Question; }
            set { _Question = value; }
        }

        public String QuestionKey
        {
            get { return _QuestionKey; }
            set { _QuestionKey = value; }
        }

        public Boolean Answer
        {
            get { return _Answer; }
            set { _Answer = value; }
        }
        #endregion
    }
}
