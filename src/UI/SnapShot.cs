using Core.Utils;
using System;
using UnityEngine;

namespace UI
{
    public static class SnapShot
    {
        // For taking a snapshot of a canvas area at a particular Point of Interest
        public static void TakeCanvasSnapshot(Vector2 pointOfInterest, Action<Texture2D> callback, float aspectRatio = 1)
        {
            // pointOfInterest is taken as a fraction of the canvas measured from its bottom-left
            // corner. Subtracting half the canvas height below makes it relative to the canvas
            // centre, which is where canvas positions start from. aspectRatio is height divided by
            // width.
            Vector2 canvasResolution = MonoSingleton<ScreenManager>.Instance.GetCanvasResolution();
            pointOfInterest.x *= canvasResolution.x;
            pointOfInterest.y *= canvasResolution.y;

            // The width is defined as the entire width of the screen
            float width = canvasResolution.x;

            // The height is the width multiplied by the aspect ratio
            float height = width * aspectRatio;

            // The Point of Interest is used as the vertical center of the snapshot, unless it has gone off-screen
            // in which case it needs to be clamped to the screen, so as to not show anywhere outside the screen
            Vector2 origin = new Vector2(0, pointOfInterest.y - (canvasResolution.y * 0.5f));

            Vector2 outOrigin;
            // The snapshot's centre may move at most (canvasHeight - height) / 2 from the middle,
            // which keeps the whole rectangle on screen. Example: a 1242x2208 canvas, aspect 1 and
            // y 0.9 gives a centre of 883.2, clamped to 483. The bottom is then 483 - 621 = -138
            // and the top is 1104, the canvas's top edge.
            float minHeight = -(canvasResolution.y - height) * 0.5f;
            float maxHeight = (canvasResolution.y - height) * 0.5f;
            outOrigin.x = origin.x; 
            outOrigin.y = Mathf.Clamp(origin.y, minHeight, maxHeight);

            Vector2 finalOrigin;
            finalOrigin.x = outOrigin.x - (width / 2);
            finalOrigin.y = outOrigin.y - (height / 2);

            TakeCanvasSnapshot(finalOrigin, width, height, callback);
        }

        // For taking a snapshot of a rectange area of the canvas (bottom-left corner @ origin)
        public static void TakeCanvasSnapshot(Vector2 origin, float width, float height, Action<Texture2D> callback)
        {
            // Canvas units are converted to whole screen pixels by truncation. Example: a
            // 1080-pixel screen over a 1242-unit canvas maps x = -621 to -540 + 540 = 0.
            int screenWidth = CanvasSizeToScreenSizeX(width);
            int screenHeight = CanvasSizeToScreenSizeY(height);
            int screenOriginX = CanvasPositionToScreenPositionX(origin.x);
            int screenOriginY = CanvasPositionToScreenPositionY(origin.y);
            // RGB24 drops alpha, and the texture is built with mipmaps. The callback receives a
            // new Texture2D that nothing here destroys.
            Texture2D snapshot = new Texture2D(screenWidth, screenHeight, TextureFormat.RGB24, true);

            Rect readPixelsRectangle = new Rect(screenOriginX, screenOriginY, screenWidth, screenHeight);
            // ReadPixels copies from whatever render target is active when this runs, so the
            // caller decides which frame's content is captured.
            snapshot.ReadPixels(readPixelsRectangle, 0, 0);
            snapshot.Apply();

            // The callback runs synchronously, before this method returns.
            callback(snapshot);
        }

        // Accumulated scale of a RectTransform and its parents up to the Canvas
        private static Vector2 GlobalScaleFromCanvas(RectTransform rectTransform)
        {
            Vector2 globalScale = Vector2.one;
            Transform globalScaleTransform = rectTransform;

            // Multiplies local scales upward and stops before the first ancestor holding a Canvas,
            // so that canvas's own scale is left out. A nested Canvas ends the walk early.
            do
            {
                globalScale = Vector2.Scale(globalScale, globalScaleTransform.localScale);
                globalScaleTransform = globalScaleTransform.parent;

                if (globalScaleTransform != null && globalScaleTransform.gameObject.GetComponent<Canvas>() != null)
                {
                    globalScaleTransform = null;
                }
            }
            while (globalScaleTransform != null);

            return globalScale;
        }

        // For taking a snapshot of a rectangle derived from a canvas-space RectTransform component
        public static void TakeCanvasSnapshot(RectTransform rectTransform, Action<Texture2D> callback)
        {
            Vector2 globalScale = GlobalScaleFromCanvas(rectTransform);

            // rect.size is unscaled, so the accumulated scale is applied to get canvas units.
            Vector2 rectSize = rectTransform.rect.size;

            Vector2 snapSize = Vector2.Scale(rectSize, globalScale);

            // Get the Canvas' RectTransform
            RectTransform canvasRectTransform = (MonoSingleton<ScreenManager>.Instance.GetCanvas().transform as RectTransform);

            // Find rectTransform position in Canvas space (at its pivot point)
            Vector2 originPos = canvasRectTransform.InverseTransformPoint(rectTransform.position);

            // Use the rect's size and pivot point to derive the bottom-left corner point
            originPos = new Vector2(originPos.x - (snapSize.x * rectTransform.pivot.x), originPos.y - (snapSize.y * rectTransform.pivot.y));

            TakeCanvasSnapshot(originPos, snapSize.x, snapSize.y, callback);
        }


        private static int CanvasSizeToScreenSizeX(float width)
        {
            return (int)(width * ScreenScalerX());
        }

        private static int CanvasSizeToScreenSizeY(float height)
        {
            return (int)(height * ScreenScalerY());
        }

        private static int CanvasPositionToScreenPositionX(float positionX)
        {
            return (int)(positionX * ScreenScalerX() + (UnityEngine.Screen.width / 2));
        }

        private static int CanvasPositionToScreenPositionY(float positionY)
        {
            return (int)(positionY * ScreenScalerY() + (UnityEngine.Screen.height / 2));
        }

        private static float ScreenScalerX()
        {
            // Screen.width is an int, but dividing by the float resolution keeps the ratio
            // fractional.
            return UnityEngine.Screen.width / MonoSingleton<ScreenManager>.Instance.GetCanvasResolution().x;
        }

        private static float ScreenScalerY()
        {
            return UnityEngine.Screen.height / MonoSingleton<ScreenManager>.Instance.GetCanvasResolution().y;
        }
    }
}
