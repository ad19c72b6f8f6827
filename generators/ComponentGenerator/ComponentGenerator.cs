using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;

/// <summary>
/// Writes the generated half of every component (IComponent) and lifecycle handler
/// (ILifecycleHandler) and entity (IEntity): the entity's component getters, the entity reference, the component type and registration, the update
/// type and the notification forwarding. Members a class already declares are left to it.
/// </summary>
[Generator]
public class ComponentGenerator : IIncrementalGenerator
{
    public void Initialize(IncrementalGeneratorInitializationContext context)
    {
        var classes = context.SyntaxProvider.CreateSyntaxProvider(
                static (node, _) => node is ClassDeclarationSyntax c && (c.BaseList != null || c.AttributeLists.Count > 0),
                static (ctx, _) => ctx.SemanticModel.GetDeclaredSymbol((ClassDeclarationSyntax)ctx.Node) as INamedTypeSymbol)
            .Where(static s => s != null && (IsMetaComponent(s) || s.Interfaces.Any(i => i.Name is "IComponent" or "ILifecycleHandler" or "IEntity")))
            .Collect();

        context.RegisterSourceOutput(classes, static (spc, symbols) =>
        {
            foreach (var type in symbols.Distinct<INamedTypeSymbol>(SymbolEqualityComparer.Default))
            {
                string source = Generate(type);
                if (source != null)
                {
                    spc.AddSource(type.ToDisplayString().Replace('<', '_').Replace('>', '_') + ".Component.g.cs", source);
                }
            }
        });
    }

    private static string Generate(INamedTypeSymbol type)
    {
        if (type.ContainingType != null || !IsNode(type))
        {
            return null;
        }

        bool Has(string name) => type.GetMembers(name).Length > 0;
        string name = type.Name;
        // [Meta(typeof(IComponent))] makes a plain node a component and lifecycle handler.
        bool meta = IsMetaComponent(type);
        var body = new StringBuilder();

        if (meta || type.Interfaces.Any(i => i.Name == "IComponent"))
        {
            if (!Has("Entity"))
            {
                if (!Has("__internalEntity"))
                {
                    body.AppendLine("    private IEntity __internalEntity;");
                }
                body.AppendLine("    [ShowInEditor] public IEntity Entity => EcsHelper.GetEntityRef(ref __internalEntity, this);");
            }
            if (!Has("GetEntity"))
            {
                body.AppendLine("    public T GetEntity<T>() where T : class => EcsHelper.CastEntityTo<T>(Entity);");
            }
            if (!Has("GetComponentType"))
            {
                body.AppendLine($"    public ComponentType GetComponentType() => ComponentType.{name};");
            }
            if (!Has("RegisterComponent"))
            {
                body.AppendLine($"    public void RegisterComponent() => this.RegisterComponent<{type.ToDisplayString(SymbolDisplayFormat.MinimallyQualifiedFormat)}>();");
            }
        }

        var entity = type.Interfaces.FirstOrDefault(i => i.Name == "IEntity");
        if (entity != null)
        {
            foreach (var property in entity.GetMembers().OfType<IPropertySymbol>().Where(p => !Has(p.Name)))
            {
                string propertyType = property.Type.ToDisplayString(SymbolDisplayFormat.FullyQualifiedFormat);
                if (property.Name == "Components")
                {
                    body.AppendLine($"    public {propertyType} Components {{ get; }} = new {propertyType}(IEntity.DefaultComponentsDictCapacity);");
                    continue;
                }
                body.AppendLine($"    private {propertyType} __internal{property.Name};");
                body.AppendLine($"    public {propertyType} {property.Name} => EcsHelper.GetComponentRef(ref __internal{property.Name}, this, ComponentType.{property.Type.Name});");
            }
        }

        // Components register on their entity through the lifecycle notifications, so every
        // component is a lifecycle handler; so is a node that forwards its notifications.
        bool declaredHandler = type.Interfaces.Any(i => i.Name == "ILifecycleHandler");
        bool addHandler = !meta && !declaredHandler
            && (type.Interfaces.Any(i => i.Name == "IComponent") || (Has("_Notification") && !Has("ProcessNotification")));
        if (meta || declaredHandler || addHandler)
        {
            if (!Has("GetUpdateType"))
            {
                var kinds = new List<string>();
                if (Has("OnUpdate")) kinds.Add("LifecycleUpdateType.Update");
                if (Has("OnPhysicsUpdate")) kinds.Add("LifecycleUpdateType.PhysicUpdate");
                string value = kinds.Count == 0 ? "LifecycleUpdateType.None" : string.Join(" | ", kinds);
                body.AppendLine("    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]");
                body.AppendLine($"    public LifecycleUpdateType GetUpdateType() => {value};");
            }
            if (!Has("ProcessNotification"))
            {
                body.AppendLine("    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]");
                body.AppendLine("    public void ProcessNotification(int what) => LifecycleHelper.ProcessNotification(this, this, what);");
            }
            if (!Has("_Notification"))
            {
                body.AppendLine("    public override void _Notification(int what) => ProcessNotification(what);");
            }
        }

        // A class that declares every member itself still needs the interfaces it is given here.
        if (body.Length == 0 && !meta && !addHandler)
        {
            return null;
        }

        var text = new StringBuilder();
        text.AppendLine("// <auto-generated/>");
        string ns = type.ContainingNamespace.IsGlobalNamespace ? null : type.ContainingNamespace.ToDisplayString();
        if (ns != null)
        {
            text.AppendLine($"namespace {ns};");
        }
        text.AppendLine($"partial class {type.ToDisplayString(SymbolDisplayFormat.MinimallyQualifiedFormat)}{(meta ? " : IComponent, ILifecycleHandler" : addHandler ? " : ILifecycleHandler" : "")}");
        text.AppendLine("{");
        text.Append(body);
        text.AppendLine("}");
        return text.ToString();
    }

    private static bool IsMetaComponent(INamedTypeSymbol type)
    {
        return type.GetAttributes().Any(a => a.AttributeClass?.Name == "MetaAttribute"
            && a.ConstructorArguments.Length == 1 && a.ConstructorArguments[0].Value is INamedTypeSymbol { Name: "IComponent" });
    }

    private static bool IsNode(INamedTypeSymbol type)
    {
        for (var t = type.BaseType; t != null; t = t.BaseType)
        {
            if (t.Name == "Node" && t.ContainingNamespace?.Name == "Godot")
            {
                return true;
            }
        }
        return false;
    }
}
