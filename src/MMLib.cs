/*
 * Holds the question bank for the photo-memory level as parallel arrays. There are eight photo
 * links, one per stage, and forty questions, five per photo. Each question has four choices spread
 * over allA0 to allA3, and allCorrect holds the index of the right choice. MMControl reads stage s
 * at indices 5s to 5s+4 of every question-side array, so those five arrays must keep the same
 * length and order.
 */
using UnityEngine;

public class MMLib : MonoBehaviour {

    /// <summary>
    /// Index i is the photo for stage i. The length sets the size of MMControl's photo cache, and
    /// eight entries match its stTotal.
    /// </summary>
    public string[] allLinks = new string[]{"https://s22.postimg.cc/whcmph3i9/mm0.jpg",
                                            "https://s22.postimg.cc/auxm8gcnl/mm1.jpg",
                                            "https://s22.postimg.cc/luitk2ash/mm2.jpg",
                                            "https://s22.postimg.cc/56rbhkvgh/mm3.jpg",
                                            "https://s22.postimg.cc/b7p0enacx/mm4.jpg",
                                            "https://s22.postimg.cc/5jipnrt5t/mm5.jpg",
                                            "https://s22.postimg.cc/8dlv17nm9/mm6.jpg",
                                            "https://s22.postimg.cc/sxqozpisx/mm7.jpg"};

    /// <summary>
    /// Grouped in blocks of five under each photo comment. Moving or inserting one question shifts
    /// every later stage out of line with its choices and answers.
    /// </summary>
    public string[] allQuestions = new string[]{
        //photo 1
        "Who was at the center?",
        "What is the image on Jungkook's shirt?",
        "Where was Jhope?",
        "What color of Taehyung's hair?",
        "How many people wear a hat?",

        //photo 2
        "Who sit on Jimin's lap?",
        "How many member were standing?",
        "Where was Jin?",
        "What color of RM's hair?",
        "Who was at first position from left?",

        //photo 3
        "Taehyung was holding whose hand?",
        "Who was 'biting' Jimin?",
        "Who wears sunglasses?",
        "Who wears a yellow pants?",
        "Where was Jungkook?",

        //photo 4
        "How many skateboard do they have?",
        "Who has a paint spray?",
        "Who is the most away from the camera?",
        "Who is closest to the camera?",
        "He is the only one not wearing a jacket…",

        //photo 5
        "What color of the text 'Big Hit'?",
        "Who made the heart sign?",
        "Who did not made any sign with his hand?",
        "How many member wear black shirt?",
        "Who wears sunglasses?",

        //photo 6
        "What is the text on the banner?",
        "What is the color of the puppet on the left?",
        "Who cosplay Naruto?",
        "What color of Jimin's shirt?",
        "Who has 'horn'?",

        //photo 7
        "Who was not shown?",
        "The only one has opening mouth…",
        "He has teal hair…",
        "He has blue pants…",
        "What color of Jimin's shoes?",

        //photo 8
        "Where were they?",
        "Who has a red heart on his shirt?",
        "Who wears a tie?",
        "Where was RM?",
        "How many black lines on Jungkook's shirt?"
    };

    /// <summary>
    /// First choice of each question, shown on answer button 0 and correct when allCorrect holds 0.
    /// </summary>
    public string[] allA0 = new string[]{
        //photo 1
        "RM", "Gun and Roses", "Center", "Black", "0",
        //photo 2
        "Jungkook", "1", "First from right", "Yellow", "Jin",
        //photo 3
        "Jungkook", "Suga", "RM", "Suga", "First from left",
        //photo 4
        "1", "Suga", "RM", "Jin", "Suga",
        //photo 5
        "Deep purple", "Jungkook", "RM", "3", "Jungkook",
        //photo 6
        "Happy Halloween", "Black", "RM", "Orange", "Suga",
        //photo 7
        "Jungkook", "RM", "Jin", "Jungkook", "Red",
        //photo 8
        "Billboard Music Award","RM", "Suga", "First from right", "4"
    };

    /// <summary>
    /// Second choice of each question, shown on button 1 and correct when allCorrect holds 1.
    /// </summary>
    public string[] allA1 = new string[]{
        //photo 1
        "Jungkook", "Music notes", "First from right", "Red", "1",
        //photo 2
        "Taehyung", "2", "Second from right", "Red", "Suga",
        //photo 3
        "RM", "Jhope", "Jungkook", "Jungkook", "Second from left",
        //photo 4
        "2", "Taehyung", "Jimin", "Suga", "Taehyung",
        //photo 5
        "Red pink", "Taehyung", "Jimin", "4", "Taehyung",
        //photo 6
        "Sweet Halloween", "Orange", "Jimin", "Black", "Jhope",
        //photo 7
        "Taehyung", "Jungkook", "Suga", "Taehyung", "Black",
        //photo 8
        "MTV Music Award","Jungkook","Taehyung","Second from right", "5"
    };

    /// <summary>
    /// Third choice, shown on button 2 and correct when allCorrect holds 2.
    /// </summary>
    public string[] allA2 = new string[]{
        //photo 1
        "Jin", "Mouth with fangs", "First from left", "Purple", "2",
        //photo 2
        "Suga", "3", "Second from left", "Brown", "Taehyung",
        //photo 3
        "Jimin", "Jungkook", "Taehyung", "RM", "Third from left",
        //photo 4
        "3", "Jhope", "Suga", "Taehyung", "Jin",
        //photo 5
        "Light green", "Suga", "Suga", "5", "RM",
        //photo 6
        "BTS Halloween", "Red", "Suga", "Indigo", "Jungkook",
        //photo 7
        "Suga", "Taehyung", "Taehyung", "RM", "Blue",
        //photo 8
        "Grammy Award", "Taehyung","Jin","Third from right", "6"
    };

    /// <summary>
    /// Fourth choice, shown on button 3 and correct when allCorrect holds 3.
    /// </summary>
    public string[] allA3 = new string[]{
        //photo 1
        "Jimin", "Just a black T-shirt", "Second from left", "Orange", "3",
        //photo 2
        "RM", "No one", "Center", "Silver Gray", "Jhope",
        //photo 3
        "Jin", "RM", "Suga", "Jimin", "Center",
        //photo 4
        "4", "RM", "Jungkook", "Jhope", "RM",
        //photo 5
        "Dark blue", "Jin", "JHope", "6", "Jin",
        //photo 6
        "Best Halloween", "Gray", "Jungkook", "Red", "RM",
        //photo 7
        "Jin", "Suga", "Jhope", "Jin", "Yellow",
        //photo 8
        "MAMA","Suga", "RM", "Center", "7"
    };

    /// <summary>
    /// Correct choice index, 0 to 3, for each question in order. The first entry 0 means question 0
    /// is answered by allA0[0], and the fifth entry 1 means question 4 is answered by allA1[4].
    /// </summary>
    public int[] allCorrect = new int[]{
        0,2,1,3,1,0,1,2,3,1,2,1,0,3,2,
        1,0,3,2,2,3,0,1,3,2,0,1,2,3,2,
        3,2,1,0,0,0,3,2,2,1
    };
}
