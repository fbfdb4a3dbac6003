// ReSharper disable once CheckNamespace
namespace VelriRen.ApiIntegration.Models
{
    /// <summary>
    /// Carries one question and its answer: each property reads and writes its own backing field
    /// without checks, and only Answer gets a starting value.
    /// </summary>
    public class ConfigurationQuestion
    {
        #region Fields

        private int _configurationQuestionId;
        private int _questionId;
        private string _question;
        private double _sequenceNumber;
        private string _fieldTypeValue;
        private int _numberOfDecimals;
        private string _answer;

        #endregion

        #region Properties

        public int Id
        {
            get { return _configurationQuestionId; }
            set { _configurationQuestionId = value; }
        }

        public int QuestionId
        {
            get { return _questionId; }
            set { _questionId = value; }
        }

        public string Question
        {
            get { return _question; }
            set { _question = value; }
        }

        /// <summary>
        /// SequenceNumber is a double, so values such as 1.5 can sit between 1 and 2; nothing here
        /// applies NumberOfDecimals to Answer.
        /// </summary>
        public double SequenceNumber
        {
            get { return _sequenceNumber; }
            set { _sequenceNumber = value; }
        }

        public string FieldType
        {
            get { return _fieldTypeValue; }
            set { _fieldTypeValue = value; }
        }

        public int NumberOfDecimals
        {
            get { return _numberOfDecimals; }
            set { _numberOfDecimals = value; }
        }

        public string Answer
        {
            get { return _answer; }
            set { _answer = value; }
        }

        #endregion

        /// <summary>
        /// Gives Answer an empty string so a new question's Answer is not null; Question and
        /// FieldType still start null.
        /// </summary>
        public ConfigurationQuestion()
        {
            Answer = string.Empty;
        }
    }
}
