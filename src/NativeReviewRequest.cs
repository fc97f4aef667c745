/*
 * Plain class, not a component, exposing a static RequestReview call that needs no instance.
 */
using UnityEngine;

public class NativeReviewRequest
{
    #region Public Static methods

    public static void RequestReview() {}

    #endregion
}
