/*
 * Calls the static helper libraries and a few scene behaviours directly, and asserts the exact
 * strings, vectors, colours and exceptions they return. Each test builds its own GameObjects, and
 * the constructor clears the shared static state first so objects and listeners from another test
 * don't leak in. Text checks measure through a TextMesh from NewTextMesh. The behaviour test
 * advances Host.Frame one frame at a time so per-frame code runs between assertions.
 */
using System;
using System.Linq;
using Assets.Scripts.System.Constants;
using Assets.Scripts.System.Extensions;
using Assets.Scripts.System.misc;
using Assets.Scripts.System.SSUtils;
using Assets.Scripts.System.SSUtils.SSRenderingUtils;
using Assets.Scripts.System.SSUtils.SSStringUtils;
using Assets.Scripts.System.SSUtils.SSVectorUtils;
using FullInspector;
using UnityEngine;
using Xunit;
using Path = Assets.Scripts.System.SSUtils.SSStringUtils.Path;
using Random = UnityEngine.Random;

namespace Tests
{
    /// <summary>
    /// The helpers under Assets/Scripts/System and the small scene behaviours, called as their
    /// callers call them.
    /// </summary>
    public class HelperLibraryTests
    {
        /// <summary>
        /// Six words that wrap into four lines at width 10, so two and three lines per page split
        /// differently.
        /// </summary>
        private const string Paragraph = "one two three four five six";

        public HelperLibraryTests()
        {
            // xUnit builds a new instance for every test, so this reset runs before each test in
            // the class.
            Scene.ClearStatics();
        }

        private static TextMesh NewTextMesh()
        {
            // A fresh GameObject per call keeps a setting changed on one mesh, such as richText,
            // from affecting another test's measurements.
            return new GameObject("Text").AddComponent<TextMesh>();
        }

        [Fact]
        public void TextIsWrappedByItsRenderedWidthAndSplitIntoPages()
        {
            var textMesh = NewTextMesh();
            // Width 10, factor 0.9, no justification: wrapped lines keep their trailing space, and
            // the last line 'six' gets no newline.
            Assert.Equal("one two \nthree \nfour five \nsix", new LineWrapper(Paragraph, 10, 0.9f, false, textMesh).WrappedText);
            // Text that fits in the width comes back unchanged through the shorter overload.
            Assert.Equal("short", new LineWrapper("short", 10, textMesh).WrappedText);
            // Two lines per page splits the four wrapped lines into two pages, and here every
            // page, the one ending in 'six' too, ends with a newline.
            Assert.Equal(new[] {"one two \nthree \n", "four five \nsix\n"}, Paragraph.ToArrayOfPages(2, 10, 0.9f, textMesh));

            var justified = ConvertInto.TextToArrayOfPages(Paragraph, 3, 10, textMesh);
            // Without the 0.9 factor, lines are padded with extra spaces, as 'one  two ' and
            // 'three    ' show, while 'four five ' and the final 'six' stay as wrapped.
            Assert.Equal(new[] {"one  two \nthree    \nfour five \n", "six\n"}, justified);
            Assert.Equal(justified, Paragraph.ToArrayOfPages(3, 10, textMesh));
            // A page size of zero surfaces as DivideByZeroException rather than as an empty
            // result.
            Assert.Throws<DivideByZeroException>(() => Paragraph.ToArrayOfPages(0, 10, textMesh));
            // Empty input yields no pages at all, not one empty page.
            Assert.Empty(ConvertInto.TextToArrayOfPages("", 3, 10, textMesh));
        }

        [Fact]
        public void MarkupIsStrippedCleanedAndMeasured()
        {
            Assert.Equal("hi there", Strip.AllTags("<b>hi</b> <color=red>there</color>"));
            // Bold survives while other tags go, and an unclosed <b> gets a closing tag appended.
            Assert.Equal("a<b>b</b>", Strip.AllTagsButBoldAndCloseAnyOpenBoldTags("<i>a</i><b>b"));
            // A stray </b> gets a matching <b> inserted at the start.
            Assert.Equal("<b>a</b>b", Strip.AllTagsButBoldAndCloseAnyOpenBoldTags("a</b>b"));
            // A bare '<' is taken as the start of a tag, so '1 < 2' keeps only '1 '.
            Assert.Equal("1 ", Strip.AllTagsButBoldAndCloseAnyOpenBoldTags("1 < 2"));
            // Runs of spaces collapse to one, and tags are left in place.
            Assert.Equal("a <b>c", Clean.SanitizeSpaces("a<b>  c"));

            // Tag characters aren't counted, so the colour tags add nothing to the three letters.
            Assert.Equal(3, "foo<color=#FF0000></color>".LengthIgnoringMarkup());
            // The four characters a, backslash, <, b count as 3.
            Assert.Equal(3, "a\\<b".LengthIgnoringMarkup());
            Assert.Equal(0, "".LengthIgnoringMarkup());
            // A string made only of tags throws rather than returning 0.
            Assert.Throws<Exception>(() => "<b></b>".LengthIgnoringMarkup());

            var textMesh = NewTextMesh();
            // Rich text is off before measuring, and the expected sizes below depend on this
            // setting.
            textMesh.richText = false;
            var ts = new TextSizeWhenRenderedInTextMesh(textMesh);
            // The second argument selects a mode: 0 and 1 give 9, the full length of the tagged
            // string, while the default and 2 give 2, the length of 'ab' alone.
            Assert.Equal(9f, "<i>ab</i>".SizeRenderedInTextMesh(ts, 0));
            Assert.Equal(2f, "<i>ab</i>".SizeRenderedInTextMesh(ts));
            Assert.Equal(9f, "<b>ab</b>".SizeRenderedInTextMesh(ts, 1));
            Assert.Equal(2f, "<b>ab</b>".SizeRenderedInTextMesh(ts, 2));
            // Modes past 2 throw NotImplementedException, as does a null measurer.
            Assert.Throws<NotImplementedException>(() => "ab".SizeRenderedInTextMesh(ts, 3));
            Assert.Throws<NotImplementedException>(() => "ab".SizeRenderedInTextMesh(null));
        }

        [Fact]
        public void CountingParsingPathsAndComparisons()
        {
            // Matches don't overlap, so 'aa' is found once in 'aaa'.
            Assert.Equal(1, Count.StringOccurrencesInString("aaa", "aa"));
            Assert.Equal(2, Count.LineBreaksInString("a\nb\n"));
            Assert.Equal(2, Count.LinesInString("a\nb"));
            // A trailing newline adds a break but not a line, so both strings have two lines.
            Assert.Equal(2, Count.LinesInString("a\nb\n"));
            // Ten lines at four per page need 3 pages, 2.5 rounded up.
            Assert.Equal(3, Count.AmountOfPagesToDisplayAllLines(string.Concat(Enumerable.Repeat("line\n", 10)), 4));

            // Lines split on '\n' only, so the '\r' of a CRLF ending stays on 'b'.
            var parser = new ParsersHelper("a\nb\r\nc");
            Assert.Equal(new[] {"a", "b\r", "c"}, parser.RawTextLines);
            Assert.True(parser.LineIsValid(parser.RawTextLines[0]));
            // A line still holding that '\r' is rejected.
            Assert.False(parser.LineIsValid(parser.RawTextLines[1]));

            Assert.Equal("Assets/Data/a.txt", Path.MakePath("Assets", "Data", "a.txt"));
            // Backslashes inside a part become '/' as well.
            Assert.Equal("Assets/Data/a.txt", Path.MakePath("Assets\\Data", "a.txt"));
            Assert.Equal("/GUI/Buttons/Return", Strings.Paths.ReturnButton);

            Assert.True("b".IsIn("a", "b"));
            // The comparison is case-sensitive.
            Assert.False("B".IsIn("a", "b"));
            Assert.True(3.EqualsAll(3, 3));
            Assert.False(3.EqualsAll(3, 4));
            // With nothing to compare against, EqualsAll holds.
            Assert.True(3.EqualsAll());
        }

        [Fact]
        public void TransformsObjectsBodiesAndRelativeVectors()
        {
            var parent = new GameObject("Root");
            // The parent at x 10 makes world and local x differ by 10 in the checks below.
            parent.transform.position = new Vector3(10, 0, 0);
            var child = new GameObject(Strings.ObjectNames.MainGameObject);
            child.transform.parent = parent.transform;
            var t = child.transform;

            var body = t.GetOrAddComponent<Rigidbody>();
            // A second call returns the existing body instead of adding another.
            Assert.Same(body, t.GetOrAddComponent<Rigidbody>());
            body.SetXVelocity(1).SetYVelocity(2).SetZVelocity(3);
            Assert.Equal(new Vector3(1, 2, 3), body.velocity);

            child.tag = Strings.Tags.Player;
            Assert.True(t.TagIsIn(Strings.Tags.Enemy, Strings.Tags.Player));
            // An empty tag list never matches.
            Assert.False(t.TagIsIn());

            t.LocalXPos(1).LocalYPos(2).LocalZPos(3);
            Assert.Equal(new Vector3(1, 2, 3), t.localPosition);
            // Local x 1 plus the parent's 10 gives world x 11.
            Assert.Equal(11f, t.XPos());
            // These set world coordinates: world x 12 becomes local 2, while y and z match local
            // because the parent sits at 0 on those axes.
            t.XPos(12).YPos(5).ZPos(-1);
            Assert.Equal(new Vector3(2, 5, -1), t.localPosition);
            Assert.Equal(new Vector3(12, 5, -1), new Vector3(t.XPos(), t.YPos(), t.ZPos()));
            t.SetXScale(2).SetYScale(3).SetZScale(4);
            Assert.Equal(new Vector3(2, 3, 4), t.localScale);
            t.SetOutOfTheWayOnZAxis();
            // Only z changes, to -10000.
            Assert.Equal(new Vector3(2, 5, -10000), t.localPosition);

            // The child's root is the parent, and the parent's root is itself.
            Assert.Same(parent, child.RootGameObject().RootGameObject());
            Assert.Same(parent, child.Parent());
            // Parent of a top-level object returns that object.
            Assert.Same(parent, parent.Parent());
            // A lone object named ColliderContainer makes RootGameObject throw
            // NullReferenceException.
            Assert.Throws<NullReferenceException>(() => new GameObject(Strings.ObjectNames.ColliderContainer).RootGameObject());
            child.SetOutOfTheWay();
            Assert.Equal(Vectors.OutOfTheWayPosition, t.localPosition);

            // Called as a static method so a null literal can be passed.
            Assert.True(ObjectExtensions.IsNull(null));
            Assert.False(parent.IsNull());

            // (1,2,0) times (2,2,1) per component is (2,4,0), and the offset (0,1,0) gives
            // (2,5,0).
            Assert.Equal(new Vector3(2, 5, 0), RelativeVector.LocalPosition(new Vector3(1, 2, 0), new Vector3(2, 2, 1), new Vector3(0, 1, 0)));
            // Without scale or offset the position comes back unchanged.
            Assert.Equal(new Vector3(4, 5, 6), RelativeVector.LocalPosition(new Vector3(4, 5, 6)));
            // The result is the per-component sum, (1,2,3) plus (1,2,3).
            Assert.Equal(new Vector3(2, 4, 6), RelativeVector.AbsoluteLocalPosition(new Vector3(1, 2, 3), new Vector3(1, 2, 3)));
            // Per-component product: 1*2, 2*3, 3*4.
            Assert.Equal(new Vector3(2, 6, 12), RelativeVector.Scale(new Vector3(1, 2, 3), new Vector3(2, 3, 4)));
            Assert.Equal(new Vector3(2, 3, 4), RelativeVector.Scale(new Vector3(2, 3, 4)));
        }

        [Fact]
        public void RandomPointsAndColoursFollowTheSeedAndTheScreen()
        {
            // The MainCamera tag lets lookups by tag find this camera, and the 100 by 50 native
            // resolution bounds the points drawn below.
            var camera = new GameObject("MainCamera") {tag = Strings.Tags.MainCamera};
            camera.AddComponent<Camera>();
            camera.AddComponent<tk2dCamera>().NativeResolution = new Vector2(100, 50);

            Random.InitState(7);
            var point = SSRandom.PositionInsideTheScreenWithFixedDepth(5);
            Assert.InRange(point.x, 0, 100);
            Assert.InRange(point.y, 0, 50);
            Assert.Equal(5f, point.z);
            // Reseeding with 7 replays the same draws, so the second point equals the first.
            Random.InitState(7);
            Assert.Equal(point, SSRandom.PositionInsideTheScreenWithFixedDepth(5));

            var between = SSRandom.XYPointBetweenTwoPoints(new Vector3(0, 0, 2), new Vector3(4, 4, 2));
            Assert.InRange(between.x, 0, 4);
            Assert.InRange(between.y, 0, 4);
            var far = SSRandom.XYPointBetweenTwoPointsWithAtLeastThisDistanceFromPoint(Vector3.zero, new Vector3(10, 10, 0), Vector3.zero, 2);
            // The squared magnitude is compared with 4, the square of the minimum distance 2.
            Assert.True(far.sqrMagnitude >= 4);

            for (int i = 0; i < 20; i++)
            {
                var c = SSRandom.RandomColor();
                // Sorting the channels that are exactly 0 or 1 and taking two must give 0 then 1:
                // exactly one channel is 0 and at least one is 1.
                Assert.Equal(new[] {0f, 1f}, new[] {c.r, c.g, c.b}.Where(v => v == 0f || v == 1f).OrderBy(v => v).Take(2).ToArray());
                var pale = SSRandom.RandomColor(2);
                // With argument 2 the brightest channel is exactly 0.5.
                Assert.Equal(0.5f, new[] {pale.r, pale.g, pale.b}.Max());
                var hsv = SSRandom.RandomColorHSV(0.5f);
                // A value of 0.5 caps every channel at 0.5, and alpha stays 1.
                Assert.True(new[] {hsv.r, hsv.g, hsv.b}.Max() <= 0.5f && hsv.a == 1f);
                Assert.Contains(SSRandom.PickOne("a", "b"), new[] {"a", "b"});
                Assert.Contains(SSRandom.ZeroOrOne(), new[] {0, 1});
            }
            // With no options PickOne returns the type's default, 0 for int.
            Assert.Equal(0, SSRandom.PickOne<int>());

            // Without a camera argument the camera tagged MainCamera is used.
            Assert.True(PointIsIn.CameraRenderingArea(new Vector3(1, 1, 0)));
            Assert.False(PointIsIn.CameraRenderingArea(new Vector2(8, 0), camera.GetComponent<Camera>()));
            camera.tag = "Untagged";
            // Once no camera carries the MainCamera tag, the check throws instead of returning
            // false.
            Assert.Throws<Exception>(() => PointIsIn.CameraRenderingArea(new Vector2(1, 1)));
        }

        [Fact]
        public void SceneBehavioursWorkOverFrames()
        {
            var leader = new GameObject("Leader");
            var follower = new GameObject("Follower");
            leader.AddComponent<BringAlong>().WhoToBring = follower;
            leader.transform.position = new Vector3(3, 4, 0);
            leader.AddComponent<ForceTransformToIntegerCoordinates>();
            var paralax = new GameObject("Paralax").AddComponent<Camera>();
            paralax.clearFlags = CameraClearFlags.Skybox;
            paralax.gameObject.AddComponent<FarParalaxCamera>();

            var editorOnly = new GameObject("EditorOnly");
            editorOnly.SetActive(false);
            var renderer = new GameObject("Child").AddComponent<SpriteRenderer>();
            renderer.transform.parent = editorOnly.transform;
            // The component is added while the object is inactive, and activating it disables the
            // child's renderer before any frame runs.
            editorOnly.AddComponent<RenderChildrenOnlyInEditor>();
            editorOnly.SetActive(true);
            Assert.False(renderer.enabled);

            // One frame moves the follower to the leader and sets the far camera's clear flags to
            // Nothing.
            Host.Frame();
            Assert.Equal(new Vector3(3, 4, 0), follower.transform.position);
            Assert.Equal(CameraClearFlags.Nothing, paralax.clearFlags);
            leader.transform.position = new Vector3(2.3f, -2.7f, 0);
            Host.Frame();
            // Each coordinate rounds up: 2.3 becomes 3 and -2.7 becomes -2.
            Assert.Equal(new Vector3(3, -2, 0), leader.transform.position);

            var sprite = new GameObject("Sprite").AddComponent<tk2dSprite>();
            sprite.SetAlpha(0.25f);
            // Only alpha changes, and the default white stays.
            Assert.Equal(new Color(1, 1, 1, 0.25f), sprite.color);
            var text = new GameObject("Text").AddComponent<tk2dTextMesh>();
            text.SetAlpha(0.5f);
            Assert.Equal(0.5f, text.color.a);

            Assert.Equal("Assets/vendor/FullInspector2/", fiSettings.RootDirectory);
        }
    }
}
