namespace LanriLor.Model
{
    /// <summary>
    /// 课堂提问：题型、选项个数与正确答案（判断题 0 为×、1 为√；选择题 0..5 为 A..F）。
    /// </summary>
    public class Question
    {
        public QuestionType Type;
        public ChoiceQuestionAnswer Option;
        public int Answer;
    }

    /// <summary>
    /// Judgement and TestQuestion are aliases with the same value as TrueorFalse (1). A switch
    /// cannot list them as separate cases, and ToString on 1 returns only one of the three names.
    /// </summary>
    public enum QuestionType
    {
        Choice,
        TrueorFalse,
        Judgement = TrueorFalse,
        TestQuestion = TrueorFalse
    }

    /// <summary>
    /// 选择题的选项范围。
    /// </summary>
    public enum ChoiceQuestionAnswer
    {
        None,
        AB,
        ABC,
        ABCD,
        ABCDE,
        ABCDEF
    }
}
