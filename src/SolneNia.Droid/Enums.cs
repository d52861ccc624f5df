/// <summary>
/// Numeric codes for notification kinds and point-earning actions, starting at 1.
/// </summary>
public enum NotificationType
{
    QuestionAsked=1,
    Answered=2,
    Reviewed=3,
    FollowedQuestionAnswered=4,
    PersonalMessage=5
};

public enum PointsTypeEnum
{
   QuestionPosted = 1,
   AnswerPosted=2,
    Rated = 3
};
