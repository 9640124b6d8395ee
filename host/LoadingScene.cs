/*
 * The loading scene (build index 2): LoadingScreenManger on the root, so it can outlive the scene,
 * and the loading visuals it hands the load to.
 */
using UnityEngine;
using UnityEngine.UI;

public static class LoadingScene
{
    public static void Build()
    {
        Transform canvas = Ui.Canvas("Loading");
        var manager = canvas.gameObject.AddComponent<LoadingScreenManger>();
        manager.VisualizeLabel = Ui.Add<Text>("VisualizeLabel", canvas);
        var progress = Ui.Add<Progress>("Progress", canvas);
        progress.Slider = Ui.Slider(progress.gameObject.AddComponent<Slider>(), 0f, 1f, 0f);
        manager.Progress = progress;
        manager.Beginning = Ui.Fill(Ui.Add<Beginning>("Beginning", canvas));
        manager.Done = Ui.Fill(Ui.Add<Done>("Done", canvas));
        manager.Overlay = Ui.Fill(Ui.Add<Overlay>("Overlay", canvas));
    }
}
